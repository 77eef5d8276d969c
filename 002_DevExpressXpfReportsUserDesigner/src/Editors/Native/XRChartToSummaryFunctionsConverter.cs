/*
 * Turns a chart series into the display names of the summary functions available to the chart that
 * owns it, for binding a list in XAML. The converter works one way, and the markup extension
 * creates a new one each time.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class XRChartToSummaryFunctionsConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            SeriesBase series = value as SeriesBase;
            // Anything that is not a SeriesBase, including null, yields null.
            if(series == null)
                return null;
            // The series reaches its chart through the IOwnedElement container. ToList builds a
            // new list on every conversion.
            return CommonUtils.GetSummaryFunctions(((IOwnedElement)series).ChartContainer.Chart)
                .Select(x => x.DisplayName)
                .ToList();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class XRChartToSummaryFunctionsConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new XRChartToSummaryFunctionsConverter();
        }
    }
}
