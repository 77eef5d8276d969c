/*
 * Identity converter usable directly in XAML. Values pass through unchanged in both directions,
 * and ProvideValue returns the instance the XAML parser created, so each markup use gets its own
 * converter.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.XtraReports.Native;
    using DevExpress.XtraReports.UI;
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Windows.Media.Effects;

    public class TestConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return value;
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
