/*
 * Proxies XRLabel.InteractiveSorting for an XRControlDiagramItem by reading it from the item's
 * XRObject. It wraps the property's type converter so that the expanded sub-properties gain one
 * extra target-band entry after the original ones.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class InteractiveSortingPropertyDescriptor : ProxyPropertyDescriptorCore<XRControlDiagramItem> {
        /// <summary>
        /// The descriptor is taken from the XRLabel property, and the lambda maps the diagram item
        /// to the object that actually holds it: its XRObject.
        /// </summary>
        public InteractiveSortingPropertyDescriptor() : base(PropertyDescriptorHelper.GetProperty<XRLabel, SortingOptions>(x => x.InteractiveSorting), x => x.XRObject) { }
        public override TypeConverter Converter {
            // A new wrapper is built around the current base converter on every read.
            get { return new InteractiveSortingConverter(base.Converter); }
        }

        class InteractiveSortingConverter : TypeConverterWrapper {
            readonly TypeConverter baseConverter;
            public InteractiveSortingConverter(TypeConverter baseConverter) {
                this.baseConverter = baseConverter;
            }
            protected override TypeConverter BaseConverter {
                get { return baseConverter; }
            }

            /// <summary>
            /// Keeps the base sub-properties in their original order and appends a freshly created
            /// EditableTargetBandPropertyDescriptor on each call, so the result always has exactly
            /// one more entry than the base set.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
                var result = base.GetProperties(context, value, attributes)
                    .Cast<PropertyDescriptor>()
                    .Concat(new[] { new EditableTargetBandPropertyDescriptor() })
                    .ToArray();
                return new PropertyDescriptorCollection(result);
            }

            /// <summary>
            /// Hands the caller's context through unchanged, so the wrapped converter sees the same
            /// instance and descriptor.
            /// </summary>
            protected override ITypeDescriptorContext GetWrapperContext(ITypeDescriptorContext context) {
                return context;
            }
        }
    }
}
