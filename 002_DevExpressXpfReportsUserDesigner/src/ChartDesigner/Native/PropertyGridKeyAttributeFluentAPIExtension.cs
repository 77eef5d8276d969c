/*
 * Adds a fluent PropertyGridKey step to property and class metadata builders. Each call puts a
 * PropertyGridKeyAttribute with the given key on the member, replacing one set earlier, and
 * returns the same builder so calls can be chained.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public static class PropertyGridKeyAttributeFluentAPIExtension {
        public static PropertyMetadataBuilder<T, TProperty> PropertyGridKey<T, TProperty>(this PropertyMetadataBuilder<T, TProperty> builder, PropertyGridKey key) {
            ((IAttributeBuilderInternal<PropertyMetadataBuilder<T, TProperty>>)builder).AddOrReplaceAttribute(new PropertyGridKeyAttribute(key));
            return builder;
        }
        public static ClassMetadataBuilder<T> PropertyGridKey<T>(this ClassMetadataBuilder<T> builder, PropertyGridKey key) {
            ((IAttributeBuilderInternal<ClassMetadataBuilder<T>>)builder).AddOrReplaceAttribute(new PropertyGridKeyAttribute(key));
            return builder;
        }
    }
}
