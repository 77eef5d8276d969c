/*
 * Chooses a cell template for rows that can be removed. Existing rows get ExistingRowCellTemplate
 * and the new-item row gets none; a non-EditGridCellData item falls back to
 * ExistingRowCellTemplate.
 */
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class RemoveRowCellTemplateSelector : System.Windows.Controls.DataTemplateSelector {
		public DataTemplate ExistingRowCellTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			var cell = item as EditGridCellData;
			return cell.Return(x => x.RowData.RowHandle.Value != DataControlBase.NewItemRowHandle ? ExistingRowCellTemplate : null, () => ExistingRowCellTemplate);
		}
	}
}
