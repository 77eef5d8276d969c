/*
 * Builds preview data for the palette assigned to a chart. The bound value is a chart item or one
 * of its elements, resolved to the owning chart. That chart's PaletteName is looked up in its
 * PaletteRepository, and the result is wrapped in a palette view model. The converter returns null
 * when any binding is unresolved or no chart is found.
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

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class PaletteNameToPreviewDataConverter : MarkupExtension, IMultiValueConverter {
		object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(values.Any(x => x == DependencyProperty.UnsetValue))
				return null;
			var dataItem = values[0] as DevExpress.Diagram.Core.IDiagramItem;
			var chart = values[0] as XRChartDiagramItem;
			if(chart == null && values[0] is XRChartElementDiagramItem) {
				chart = ((DevExpress.Diagram.Core.IDiagramItem)values[0]).GetChartDiagramItem();
			}
			var control = chart.With(x => x.XRObject);
			if(control == null)
				return null;
			// The lookup uses the chart's own repository, so the preview reflects the palettes
			// registered on that chart.
			var palette = control.PaletteRepository[control.PaletteName];
			var viewModel = new PaletteCollectionUITypeEditorHelper.PaletteViewModel(control.PaletteName, palette, 4);
			return viewModel;
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
