/*
 * Looks up context-menu DataTemplates for components and field-list nodes. Each lookup uses a new
 * FrameworkElement outside any tree, so resolution falls through to application and theme
 * resources.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class ContextMenuTemplateFinder {
		public static DataTemplate FindByComponentType(Type type) {
			FrameworkElement frameworkElement = new FrameworkElement();
			// Walks from the given type up through its base types, and the first type with a
			// registered template wins. A template for a derived class therefore overrides one for
			// its base.
			for(Type componentType = type; componentType != null; componentType = componentType.BaseType) {
				object resource = frameworkElement.TryFindResource(new ContextMenuTemplateKeyExtension(componentType));
				if(resource != null)
					return (DataTemplate)resource;
			}
			// Fallback for types implementing an interface named IComponent. FindResource throws
			// instead of returning null if that key is missing.
			return type.GetInterface("IComponent") != null ? (DataTemplate)frameworkElement.FindResource((object)new ContextMenuTemplateKeyExtension(typeof(IComponent))) : null;
		}
		public static DataTemplate FindByFieldListNode(FieldListNodeBase node) {
			FrameworkElement frameworkElement = new FrameworkElement();
			object resource;
			// Checks in this order: a template keyed by the node's type specifics and parameter
			// flag, then the calculated-field and parameter defaults, then the data source's
			// component type, then the plain field default.
			if((resource = frameworkElement.TryFindResource(new ReportDesignerFieldListThemeKeyExtension() { ResourceKey = node.TypeSpecifics, IsParameter = node.IsParameterNode() })) != null)
				return (DataTemplate)resource;
			if(node.IsCalculatedFieldNode())
				return (DataTemplate)frameworkElement.TryFindResource(new ReportDesignerThemeKeyExtension() { ResourceKey = ReportDesignerThemeKeys.DefaultCalculatedFieldContextMenuTemplate });
			if(node.IsParameterNode())
				return (DataTemplate)frameworkElement.TryFindResource(new ReportDesignerThemeKeyExtension() { ResourceKey = ReportDesignerThemeKeys.DefaultParameterFieldContextMenuTemplate });
			if(node.IsDataSourceNode)
				return FindByComponentType(node.DataSource.GetType());
			return (DataTemplate)frameworkElement.TryFindResource(new ReportDesignerThemeKeyExtension() { ResourceKey = ReportDesignerThemeKeys.DefaultFieldContextMenuTemplate });
		}
	}
}
