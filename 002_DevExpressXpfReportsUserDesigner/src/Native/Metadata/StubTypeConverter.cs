/*
 * A type converter that reports string as a convertible source type. Every other source type is
 * left to the base TypeConverter.
 */
using System;
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    class StubTypeConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string) ? true : base.CanConvertFrom(context, sourceType);
        }
    }
}
