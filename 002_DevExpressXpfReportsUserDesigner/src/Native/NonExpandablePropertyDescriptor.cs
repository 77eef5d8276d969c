/*
 * Proxy descriptor whose converter reports no sub-properties and whose attributes add a
 * DisplayAttribute with AutoGenerateField set to false. Subclasses choose the wrapped converter by
 * overriding BaseConverter and add attributes through GetAdditionalAttributes, as the colorizer
 * descriptor does with its editor attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class NonExpandablePropertyDescriptor<T> : ProxyPropertyDescriptorCore<T> {
        public NonExpandablePropertyDescriptor(PropertyDescriptor property, Func<T, object> getRealComponent) : base(property, getRealComponent) {

        }

        public override TypeConverter Converter {
            // A new wrapper is created on each read around BaseConverter rather than
            // base.Converter, so a subclass override takes effect.
            get { return new NonExpandableConverterWrapper(BaseConverter); }
        }

        protected virtual TypeConverter BaseConverter {
            get { return base.Converter; }
        }

        public override AttributeCollection Attributes {
            get { return GetAttributes(); }
        }

        AttributeCollection GetAttributes() {
            // The DisplayAttribute comes first, then any subclass attributes. FromExisting merges
            // them into the base set and returns a new collection on every access.
            var attributes = new DisplayAttribute() { AutoGenerateField = false }
                    .Yield<Attribute>()
                    .Concat(GetAdditionalAttributes());
            var result = AttributeCollection.FromExisting(base.Attributes, attributes.ToArray());
            return result;
        }

        protected virtual IEnumerable<Attribute> GetAdditionalAttributes() {
            return Enumerable.Empty<Attribute>();
        }

        /// <summary>
        /// Requires the same closed generic type, base equality and an equal Name. A subclass that
        /// renames the property is therefore not equal to a descriptor with the plain name.
        /// </summary>
        public override bool Equals(object obj) {
            var descriptor = obj as NonExpandablePropertyDescriptor<T>;
            if(descriptor == null) return false;
            return base.Equals(obj) && Name.Equals(descriptor.Name);
        }
        public override int GetHashCode() {
            // Mixes Name in the same way Equals checks it, so equal descriptors hash alike.
            return base.GetHashCode() ^ Name.GetHashCode();
        }
    }
}
