/*
 * XAML converter, usable inline because ProvideValue returns itself, that maps a DataBindingMode
 * to Visibility. Bindings or an unset source gives Collapsed, and any other mode gives Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class DataBindingModeToTabSelectorVisibilityConverter : MarkupExtension, IValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter,
                                       System.Globalization.CultureInfo culture) {
            // UnsetValue appears while the source isn't resolved yet; casting it would throw, so
            // it is handled first.
            if(value == DependencyProperty.UnsetValue) {
                return Visibility.Collapsed;
            }
            return (DataBindingMode)value == DataBindingMode.Bindings ? Visibility.Collapsed : Visibility.Visible;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter,
                                           System.Globalization.CultureInfo culture) {
            // One-way only.
            throw new NotSupportedException();
        }
    }
}
