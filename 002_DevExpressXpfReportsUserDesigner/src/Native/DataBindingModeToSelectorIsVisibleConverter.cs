/*
 * XAML converter, usable inline because ProvideValue returns itself, that turns a DataBindingMode
 * into a bool for a selector's visibility, with Inverse flipping the test.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class DataBindingModeToSelectorIsVisibleConverter : MarkupExtension, IValueConverter {
        public bool Inverse { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter,
                                       System.Globalization.CultureInfo culture) {
            // A missing source value yields Collapsed rather than a bool.
            if (value == DependencyProperty.UnsetValue) {
                return Visibility.Collapsed;
            }
            var mode = (DataBindingMode)value;
            // Example: with Inverse false, mode Bindings gives false and any other mode gives
            // true; with Inverse true, the results swap.
            return Inverse ? mode == DataBindingMode.Bindings : mode != DataBindingMode.Bindings;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter,
                                           System.Globalization.CultureInfo culture) {
            // One-way only.
            throw new NotSupportedException();
        }
    }
}
