/*
 * Converts a style property of type T, treated as an enum, between its real value and the form the
 * property grid edits. The virtual type starts as string and is reset on each Convert from the
 * owner's designer: it becomes T when the office-inspired property grid is on and string
 * otherwise. When the two types differ, values go to and from their enum text through
 * EnumTypeConverter; when they match, they pass through. The dropdown's standard values come from
 * the provider given to the constructor.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Utils.Design;
using DevExpress.XtraReports.Design;
using DevExpress.Mvvm.Native;
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
    public class XRControlStylePropertiesConverter<T> : TypeConverter, IXRPropertyConverter {
        /// <summary>
        /// A shared stub context, handed to the enum converters and the standard-values provider in
        /// place of the grid's own context.
        /// </summary>
        protected static readonly XRStubTypeDescriptorContext stubContext = new XRStubTypeDescriptorContext();
        private readonly TypeConverter standartValuesProvider;
        public Type PropertyType {
            get { return typeof(T); }
        }
        public Type VirtualPropertyType { get { return returnType; } }
        /// <summary>
        /// This field is shared mutable state: VirtualPropertyType and ConvertBack see whatever the
        /// last Convert set, so Convert must run first for a given designer.
        /// </summary>
        private Type returnType = typeof(string);
        public XRControlStylePropertiesConverter(TypeConverter standartValuesProvider) {
            this.standartValuesProvider = standartValuesProvider;
        }
        object IXRPropertyConverter.Convert(object value, object owner) {
            var source = owner as DependencyObject;
            // A null owner, or one that is not a DependencyObject, skips the update and keeps the
            // previous return type.
            source.Do(UpdateReturnType);
            if (PropertyType != VirtualPropertyType) {
                var converter = new EnumTypeConverter(PropertyType);
                return converter.ConvertTo(stubContext, CultureInfo.CurrentCulture, value, typeof(string));
            }
            
            return value;
        }
        private void UpdateReturnType(DependencyObject dp) {
            var designer = ReportDesigner.GetDesigner(dp);
            // With no designer found, the fallback is string, so an owner outside any
            // ReportDesigner gets text conversion.
            returnType = designer.Return(x => x.PropertyGridOptions.UseOfficeInspiredPropertyGrid ? typeof(T) : typeof(string), () => typeof(string));
        }
        object IXRPropertyConverter.ConvertBack(object value, object owner) {
            // A null value is returned as it is rather than parsed.
            if (PropertyType != VirtualPropertyType && value != null) {
                var converter = new EnumTypeConverter(PropertyType);
                return converter.ConvertFrom(stubContext, CultureInfo.CurrentCulture, value);
            }
            return value;
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            // The stub context is passed instead of the caller's, so the provider never sees the
            // grid's real context.
            return standartValuesProvider.GetStandardValues(stubContext);
        }
    }
}
