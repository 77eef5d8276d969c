/*
 * Checks whether a chart's current palette matches a given palette name. The first bound value is
 * a chart item, or an element inside a chart that is resolved to its owning chart. The second
 * bound value is the palette name.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class PaletteNameToBooleanConverter : MarkupExtension, IMultiValueConverter {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(values.Any(x => x == DependencyProperty.UnsetValue))
				return false;
			var paletteName = values[1] as string;
			var dataItem = values[0] as IDiagramItem;
			var chart = values[0] as DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRChartDiagramItem;
			// A chart element item is mapped to the chart item it belongs to, so a selected chart
			// part still reports the chart's palette.
			if(chart == null && values[0] is XRChartElementDiagramItem) {
				chart = ((IDiagramItem)values[0]).GetChartDiagramItem();
			}
			var control = chart.With(x => x.XRObject);
			// With any other item type, chart stays null and With yields null, so the result is
			// false, as it is for a missing name.
			if(control == null || paletteName == null)
				return false;
			return control.PaletteName == paletteName;
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
