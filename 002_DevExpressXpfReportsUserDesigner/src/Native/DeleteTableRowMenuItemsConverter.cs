/*
 * Turns an XRDiagramControl into a one-item array holding the delete-table-row menu item with its
 * PNG and SVG icons. Any other value gives null, and ConvertBack throws NotSupportedException.
 */
using System;
using System.Text;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DeleteTableRowMenuItemsConverter : MenuItemsCreatorBase, IValueConverter {
		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var diagram = value as XRDiagramControl;
			if(diagram == null) return null;
			var items = new[] {
				CreateMenuItem(diagram, ReportDesignerStringId.Row, x => x.XRCommands.DeleteTableRow, null, "Images/Table/DeleteRow.png", "Images/SVG/Table/DeleteRow.svg")
			};
			return items;
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
