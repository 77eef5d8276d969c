/*
 * Adds fluent CustomAction calls to the property and class metadata builders. Each call passes a
 * CustomActionAttribute for the given action type to AddOrReplaceAttribute through the builder's
 * internal interface, then returns the same builder so calls can be chained.
 */
using System;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class CustomActionAttributeFluentAPIExtension {
		public static PropertyMetadataBuilder<T, TProperty> CustomAction<T, TProperty>(this PropertyMetadataBuilder<T, TProperty> builder, Type actionType) {
			IAttributeBuilderInternal<PropertyMetadataBuilder<T, TProperty>> builderInternal = builder;
			builderInternal.AddOrReplaceAttribute(new CustomActionAttribute(actionType));
			return builder;
		}
		public static ClassMetadataBuilder<T> CustomAction<T>(this ClassMetadataBuilder<T> builder, Type actionType) {
			IAttributeBuilderInternal<ClassMetadataBuilder<T>> builderInternal = builder;
			builderInternal.AddOrReplaceAttribute(new CustomActionAttribute(actionType));
			return builder;
		}
	}
}
