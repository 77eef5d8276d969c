/*
 * Adds an extension that takes a property-access lambda, turns it into a property name through
 * ExpressionHelper and passes that name and the value to IXRChangeService.SetProperty. The method
 * is hidden from IntelliSense.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace DevExpress.Xpf.Reports.UserDesigner.Helpers {
    public static class XRChangeServiceExtensionsNative {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetPropertyUnsafe<T>(this IXRChangeService changes, T component, Expression<Func<T, object>> propertyExpression, object value) {
            Guard.ArgumentNotNull(propertyExpression, "propertyExpression");
            var propertyName = ExpressionHelper.GetPropertyName(propertyExpression);
            changes.SetProperty(component, propertyName, value);
        }
    }
}
