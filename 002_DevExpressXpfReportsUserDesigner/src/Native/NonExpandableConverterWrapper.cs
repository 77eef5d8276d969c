/*
 * Forwards everything to a wrapped type converter but reports that it has no sub-properties, so
 * the property grid does not treat the value as expandable.
 */
using System.ComponentModel;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class NonExpandableConverterWrapper : TypeConverterWrapper {
        readonly TypeConverter typeConverter;
        public NonExpandableConverterWrapper(TypeConverter typeConverter) {
            this.typeConverter = typeConverter;
        }

        protected override TypeConverter BaseConverter {
            get { return typeConverter; }
        }
        /// <summary>
        /// Returns false for every context; this is the single behaviour the wrapper adds.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
            return false;
        }
        protected override ITypeDescriptorContext GetWrapperContext(ITypeDescriptorContext context) {
            return context;
        }
    }
}
