/*
 * Turns a selection model into one that points at a chart series. A chart item's selection is
 * redirected to the model of its SeriesTemplate property, and anything that does not end on a
 * series diagram item becomes null. A markup extension supplies a new converter for XAML.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class SeriesViewSelectionModelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
            var multiModel = (IMultiModel)value;
            if (multiModel.GetUnderlyingItem() is XRChartDiagramItem)
            {
                // The name comes from an expression, so renaming XRChart.SeriesTemplate keeps this
                // lookup key in step.
                string propName = ExpressionHelper.GetPropertyName<XRChart, DevExpress.XtraCharts.SeriesTemplate>(x => x.SeriesTemplate);
                var descr = multiModel.PropertiesProvider.Properties[propName];
                // The descriptor's value on the chart's model is itself a multi-model, so the
                // series check below runs on the template's model.
                multiModel = (IMultiModel)descr.GetValue(multiModel);
            }
            return multiModel.GetUnderlyingItem() is ChartSeriesBaseDiagramItem ? multiModel : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class SeriesViewSelectionModelConverterExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new SeriesViewSelectionModelConverter();
        }
    }
}
