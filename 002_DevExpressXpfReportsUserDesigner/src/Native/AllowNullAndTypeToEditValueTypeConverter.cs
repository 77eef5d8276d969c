/*
 * Picks the type an editor should edit from a type and an allow-null flag. A value type becomes
 * its Nullable form when null is allowed; reference types, and cases where null is not allowed,
 * keep the type as is. Any unset or null input falls back to object.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class AllowNullAndTypeToEditValueTypeConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if (values.Any(a => a == DependencyProperty.UnsetValue || a == null))
                return typeof(object);
            var type = Guard.ArgumentMatchType<Type>(values[0], "values[0]");
            var allowNull = Guard.ArgumentMatchType<bool>(values[1], "values[1]");
            // For example, typeof(DateTime) with allowNull true yields typeof(DateTime?), while
            // typeof(string) stays string because it already admits null.
            if (allowNull && type.IsValueType)
                return typeof(Nullable<>).MakeGenericType(type);
            return type;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
