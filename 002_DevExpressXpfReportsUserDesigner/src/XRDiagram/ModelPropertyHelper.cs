/*
 * Adds a diagram item's own property, chosen by a lambda such as m => m.Foo, to an existing
 * property descriptor list. The property is looked up by name among the model's TypeDescriptor
 * properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Xpf.Diagram;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class ModelPropertyHelper {
        public static IEnumerable<PropertyDescriptor> InjectProperty<TModel, T>(this IEnumerable<PropertyDescriptor> properties, TModel model, Expression<System.Func<TModel, T>> property) where TModel : DiagramItem {
            var p = TypeDescriptor.GetProperties(model)[ExpressionHelper.GetPropertyName(property)];
            return DiagramItemPropertyHelper.InjectProperty(properties, p, null, false);
        }
    }
}
