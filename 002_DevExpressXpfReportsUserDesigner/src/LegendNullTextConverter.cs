/*
 * Converts a chart element's designer model into the name of the legend of the chart that owns it,
 * for one-way XAML bindings. The markup extension hands out a new converter each time it is
 * evaluated.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts.Native;
using System.Globalization;
using DevExpress.Diagram.Core.Native;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public class LegendNullTextConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			IMultiModel multiModel = value as IMultiModel;
			if(multiModel == null)
				return null;
			// The value must be a multi model whose underlying item is a chart element diagram
			// item. Any other value or item gives null instead of a name.
			XRChartElementDiagramItem reportElementModel = multiModel.GetUnderlyingItem() as XRChartElementDiagramItem;
			if(reportElementModel == null)
				return null;
			ChartElement chartElement = reportElementModel.XRObject;
			Chart chart = CommonUtils.FindOwnerChart(chartElement);
			return chart.Legend.Name;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// One-way only: converting back always throws.
			throw new NotSupportedException();
		}
	}
	public class LegendNullTextConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new LegendNullTextConverter();
		}
	}
}
