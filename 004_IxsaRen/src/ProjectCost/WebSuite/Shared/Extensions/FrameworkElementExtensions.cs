/*
 * Forces a bound dependency property to refresh by removing its binding and applying the same
 * Binding object again.
 */
using System;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions {
  internal static class FrameworkElementExtensions {
    /// <summary>
    /// Clears and resets the binding so the target control gets updated.
    /// </summary>
    internal static void Rebind(this FrameworkElement frameworkElement, DependencyProperty property) {
      if (frameworkElement == null)
        throw new ArgumentNullException("frameworkElement");
      if (property == null)
        throw new ArgumentNullException("property");

      // ParentBinding is the Binding the expression was made from. A property with no binding has
      // nothing to restore, so the method does nothing.
      var bindingExpression = frameworkElement.GetBindingExpression(property)?.ParentBinding;

      if (bindingExpression != null) {
        // ClearValue also removes the binding. SetBinding then creates a fresh expression that
        // reads the source again.
        frameworkElement.ClearValue(property);
        frameworkElement.SetBinding(property, bindingExpression);
      }
    }
  }
}
