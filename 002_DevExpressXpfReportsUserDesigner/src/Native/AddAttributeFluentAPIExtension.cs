/*
 * Adds an attribute to a property metadata builder through its internal attribute-builder
 * interface, replacing any existing one, and returns the same builder so fluent calls can keep
 * chaining.
 */
using System;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class AddAttributeFluentAPIExtension {
        public static PropertyMetadataBuilder<T, TProperty> AddAttribute<T, TProperty>(this PropertyMetadataBuilder<T, TProperty> builder, Attribute attribute) {
            IAttributeBuilderInternal<PropertyMetadataBuilder<T, TProperty>> attributeBuilder = builder;
            attributeBuilder.AddOrReplaceAttribute(attribute);
            return builder;
        }
    }
}
