/*
 * Multi-value converter that produces a margin for a binding and serves as its own markup
 * extension, so XAML can use it inline.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class AdornerTypeToMarginConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var isUnset = values.Any(x => x == DependencyProperty.UnsetValue);
            // Example: {false, Thickness(4)} gives Thickness(4). {true, anything} gives a zero
            // Thickness. An unset value in either slot gives zero before any cast is attempted.
            return
                isUnset ? new Thickness() :
            (bool)values[0] ? new Thickness() :
            (Thickness)values[1];
        }
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
