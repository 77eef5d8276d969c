/*
 * One-way converter that returns true when a DataBindingMode has no expressions and false
 * otherwise; it returns itself from ProvideValue, so it doubles as a markup extension.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;


namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class DataBindingModeToVisibilityConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // An unset source maps to false here; without this check the enum cast below would
            // throw on the UnsetValue object.
            if(value == DependencyProperty.UnsetValue)
                return false;
            DataBindingMode mode = (DataBindingMode)value;
            return !mode.HasExpressions();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
