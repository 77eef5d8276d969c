/*
 * Presents a report collection property of type TOriginalCollection to the grid as a list of
 * diagram items. Convert ignores the incoming value and returns whatever the delegate supplied at
 * construction produces for the owner, so that delegate decides which items appear. The conversion
 * runs one way only: ConvertBack throws NotSupportedException, and conversion to string yields the
 * shared collection display name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Mvvm.Native;
using DevExpress.Utils.Design;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
    public class XRDiagramItemCollectionConverter<TOriginalCollection> : TypeConverter, IXRPropertyConverter
        where TOriginalCollection : IList {
        /// <summary>
        /// Called with the owner on each Convert; its result is what the grid receives under the
        /// virtual type of IList of DiagramItem.
        /// </summary>
        private readonly Func<object, object> getRootItemFunc;
        public XRDiagramItemCollectionConverter(Func<object, object> getRootItemFunc) {
            this.getRootItemFunc = getRootItemFunc;
        }
        public Type PropertyType {
            get { return typeof(TOriginalCollection); }
        }
        public Type VirtualPropertyType {
            get { return typeof(IList<DiagramItem>); }
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            // String conversion shows the common collection display name, never the items
            // themselves.
            if(destinationType == typeof(string))
                return CollectionTypeConverter.DisplayName;
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public object Convert(object value, object owner) {
            return getRootItemFunc(owner);
        }
        public object ConvertBack(object value, object owner) {
            throw new NotSupportedException();
        }
    }
}
