/*
 * Converts a chart diagram item, or a chart element item through its Chart, into one of the
 * chart's two palette repositories, chosen by the ChartRepository setting. The markup extension
 * lets XAML create a converter with that setting already applied.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    public class XRChartDiagramItemToPaletteRepositoryConverter : IValueConverter {
        public ChartRepository ChartRepository { get; set; }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            XRChartDiagramItem xrChartItem = value as XRChartDiagramItem;
            if(xrChartItem == null) {
                var chartElementDiagramItem = value as XRChartElementDiagramItem;
                // Any value that is neither kind of item converts to null.
                if(chartElementDiagramItem == null) return null;
                xrChartItem = chartElementDiagramItem.Chart;
            }
            var chart = xrChartItem.XRObject;
            // MainChart selects the main palette repository; any other value selects the
            // indicators palette repository.
            return ChartRepository == ChartRepository.MainChart ? chart.PaletteRepository : chart.IndicatorsPaletteRepository;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Back conversion returns the value unchanged.
            return value;
        }
    }
    public class XRChartDiagramItemToPaletteRepositoryConverterExtension : MarkupExtension {
        public ChartRepository ChartRepository { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // Each ProvideValue call returns a new converter that carries this extension's
            // ChartRepository.
            return new XRChartDiagramItemToPaletteRepositoryConverter { ChartRepository = ChartRepository };
        }
    }
}
