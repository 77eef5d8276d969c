/*
 * Converter that maps a selection to the data sources of the report it belongs to. A
 * PropertiesSelector gives its root item's sources. Any other non-null value must be an
 * IMultiModel, whose underlying item yields sources when it is a report component, or a chart
 * element through its chart's report. Anything else gives null, and ConvertBack passes the value
 * back unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SelectedObjectToReportDataSourcesConverter : System.Windows.Markup.MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null)
				return null;
			PropertiesSelector selector = value as PropertiesSelector;
			if(selector != null)
				return selector.RootItem.DataSources;
			IXRDiagramItem item = ((IMultiModel)value).With(x => x.GetUnderlyingItem());
			if(item == null)
				return null;
			var selectedComponent = item as XRComponentDiagramItem;
			if(selectedComponent != null)
				return selectedComponent.Report.DataSources;
			var selectedChartElement = item as XRChartElementDiagramItem;
			if(selectedChartElement != null)
				return selectedChartElement.Chart.Report.DataSources;
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			return value;
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
