/*
 * Public static entry points that register property converters for the report designer. Each call
 * is passed straight to XRProxyPropertyDescriptor, either as a general converter or for one
 * property, named by an expression or by type and name.
 */
using System;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner
{
    public static class XRConverterRegistrator
    {
        public static void RegisterConverter(IXRPropertyConverter converter)
        {
            XRProxyPropertyDescriptor.RegisterConverter(converter);
        }
        public static void RegisterPropertyConverter<T>(System.Linq.Expressions.Expression<Func<T, object>> propertyExpression, IXRPropertyConverter propertyConverter)
        {
            XRProxyPropertyDescriptor.RegisterPropertyConverter(propertyExpression, propertyConverter);
        }
        public static void RegisterPropertyConverter(Type type, string property, IXRPropertyConverter propertyConverter)
        {
            XRProxyPropertyDescriptor.RegisterPropertyConverter(type, property, propertyConverter);
        }
    }
}
