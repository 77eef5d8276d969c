/*
 * Formats a numeric margin for the ribbon with two decimals, followed by a space and a
 * double-quote inch mark.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class RibbonMarginsSideValueConverter : MarkupExtension, IValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // For example, 0.5 becomes 0.50 followed by the inch mark. String.Format here uses the
            // current thread culture, not the culture argument.
            return string.Format("{0:0.00} \"", value);
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
