/*
 * Re-applies the existing binding on a dependency property so the target reads its source again.
 * When the property has no binding, it does nothing.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    internal static class FrameworkElementExtensions
    {
        internal static void Rebind(this FrameworkElement frameworkElement, DependencyProperty property)
        {
            if (frameworkElement == null)
            {
                throw new ArgumentNullException("frameworkElement");
            }

            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            BindingExpression bindingExpression = frameworkElement.GetBindingExpression(property);
            var binding = bindingExpression?.ParentBinding;
			if (binding != null)
			{
				// Clearing first drops the old BindingExpression, so SetBinding attaches a new one
				// that pulls the current source value.
				frameworkElement.ClearValue(property);
				frameworkElement.SetBinding(property, binding);
			}
        }
    }
}
