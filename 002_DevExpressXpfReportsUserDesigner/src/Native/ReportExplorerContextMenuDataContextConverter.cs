/*
 * Builds context-menu data from a multi-binding of a designer control and the item selected in it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportExplorerContextMenuDataContextConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			var designerControl = (XRDiagramControl)values[0];
			// values[0] is cast directly and throws if not an XRDiagramControl; a values[1] that
			// isn't a DiagramItem becomes null, so no item array is passed.
			var selectedItem = values[1] as DiagramItem;
			return new XRDiagramContextMenuItemsData(designerControl, selectedItem.With(x => new DiagramItem[] { x }));
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
