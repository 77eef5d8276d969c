/*
 * Turns the selected chart or chart element into the list of legends that a picker binds to. The
 * owning Chart comes from the underlying item, and the list holds a null entry followed by every
 * legend in chart.Legends, each wrapped in LegendItem. For example, a chart with extra legends A
 * and B gives three entries, the first showing chart.Legend's name. Conversion works one way only.
 */
using DevExpress.Mvvm.Native;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class LegendCollectionConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null)
				return null;
			var multiModel = (IMultiModel)value;
			var item = multiModel.GetUnderlyingItem();
			if(item == null)
				return null;

			Chart chart;
			var xrObject = item.XRObject;
			if(xrObject is ChartElement)
				chart = ((ChartElement)xrObject).FindOwnerChart();
			else if(xrObject is XRChart)
				chart = ((XRChart)xrObject).Chart;
			else
				return null;

			return ((Legend)null).Yield()
				.Concat(chart.Legends)
				.Select(x => new LegendItem(x, chart)).ToList();
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}


		class LegendItem {
			readonly Legend legend;
			readonly Chart chart;

			public LegendItem(Legend legend, Chart chart) {
				this.legend = legend;
				this.chart = chart;
			}
			public Legend Legend {
				get { return legend; }
			}

			public override string ToString() {
				// A null legend stands for the chart's main Legend, so that legend's name is
				// shown.
				return legend == null ? chart.Legend.Name : legend.Name;
			}
		}
	}
}
