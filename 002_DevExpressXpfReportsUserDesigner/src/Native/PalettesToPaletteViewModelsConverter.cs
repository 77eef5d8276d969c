/*
 * Converts an XRChart, or any chart element inside one, into palette view models for that chart.
 * The ChartRepository setting chooses between the chart's main palette repository and its
 * indicators palette repository. The companion markup extension builds a new converter that
 * carries its own ChartRepository value, so each XAML use can pick a repository.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class PalettesToPaletteViewModelsConverter : IValueConverter
    {
        public ChartRepository ChartRepository { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var chart = value as XRChart;
            // Other values are treated as chart elements; anything that is neither gives null.
            if(chart == null)
            {
                var chartElement = value as ChartElement;
                if(chartElement == null)
                    return null;
                // The element is traced up to its chart container, and the cast expects that
                // container to be an XRChart.
                chart = (XRChart) CommonUtils.FindChartContainer(chartElement);
            }
            // Only ChartRepository.Default selects the main repository; any other value selects
            // the indicators repository.
            var paletteRepository = ChartRepository == ChartRepository.Default ? chart.PaletteRepository : chart.IndicatorsPaletteRepository;
            return PaletteCollectionUITypeEditorHelper.GetPaletteViewModels(paletteRepository);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class PalettesToPaletteViewModelsConverterExtension : MarkupExtension
    {
        public ChartRepository ChartRepository { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new PalettesToPaletteViewModelsConverter {ChartRepository = ChartRepository};
        }
    }
}
