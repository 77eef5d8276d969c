/*
 * Turns a Type into the array of its enum values. A non-enum type gives null, and a value that is
 * not a Type is rejected by the guard.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class NullValueToEnumConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var type = Guard.ArgumentMatchType<Type>(value, "value");
            return type.IsEnum
                ? Enum.GetValues(type)
                : null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
