/*
 * Converts the designer's currently selected model into the chart item it belongs to, for use in
 * bindings. A chart item passes through unchanged, a chart element is mapped to its owning chart
 * item, and anything else gives null. Conversion is one-way only.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Globalization;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Diagram.Core;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraReports.UI;

	public class ChartElementToChartItemConverter : MarkupExtension, IValueConverter {
		/// <summary>
		/// Returning this lets the converter be written inline in XAML as a markup extension
		/// instead of being declared as a resource.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value is XRChartDiagramItem) return value;
			// A selected chart element, such as a series or axis, resolves through the helper to
			// the chart item that contains it.
			if(value is XRChartElementDiagramItem) return XRChartElementHelper.GetChartDiagramItem((IDiagramItem)value);
			return null;
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
