/*
 * Chooses a row template by tree depth: root rows at level 0 get RootNodeTemplate and deeper rows
 * get NodeTemplate. Items that are not EditGridCellData, or that have no row data, get no
 * template.
 */
using System.Windows;
using System.Windows.Markup;
using DevExpress.Data.TreeList;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.XtraReports.Wizards.Presenters;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class ReportTemplateDataMemberRowTemplateSelector : System.Windows.Controls.DataTemplateSelector {
		public DataTemplate RootNodeTemplate { get; set; }
		public DataTemplate NodeTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			var cell = item as EditGridCellData;
			if(cell == null || cell.RowData == null)
				return null;
			return cell.RowData.Level != 0 ? NodeTemplate : RootNodeTemplate;
		}
	}
}
