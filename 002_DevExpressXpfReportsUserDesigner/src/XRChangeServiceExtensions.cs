/*
 * Lets callers name the property to change with a lambda such as x => x.Name, which is turned into
 * the string "Name" and passed to the change service along with the value.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public static class XRChangeServiceExtensions {
		/// <summary>
		/// This overload is chosen when the value's static type is IComponent; otherwise the object
		/// overload below applies.
		/// </summary>
		public static void SetProperty<T>(this IXRChangeService changes, T component, Expression<Func<T, object>> propertyExpression, IComponent value) where T : class, IComponent {
			Guard.ArgumentNotNull(propertyExpression, "propertyExpression");
			string name = ExpressionHelper.GetPropertyName(propertyExpression);
			changes.SetProperty(component, name, value);
		}
		public static void SetProperty<T>(this IXRChangeService changes, T component, Expression<Func<T, object>> propertyExpression, object value) where T : class, IComponent {
			Guard.ArgumentNotNull(propertyExpression, "propertyExpression");
			string name = ExpressionHelper.GetPropertyName(propertyExpression);
			changes.SetProperty(component, name, value);
		}
	}
}
