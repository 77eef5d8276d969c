/*
 * Combines the report's diagram item and the current selection from a multi-binding into a
 * PropertyEditorData holding the report model and the selection's underlying component.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportModelAndSelectedItemConverter : IMultiValueConverter {
		#region IMultiValueConverter Members
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// Returns null while any input is null or unset; after that both casts are direct and
			// throw InvalidCastException on other types.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			var reportModel = (XtraReportDiagramItem)values[0];
			var selectedItem = (IMultiModel)values[1];
			var data = new PropertyEditorData() {
				ReportModel = reportModel,
				SelectedComponent = selectedItem.GetUnderlyingItem(),
			};
			return data;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
	}
}
