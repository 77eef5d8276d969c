/*
 * Converter that yields the control name of the first dragged report explorer item.
 */
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DraggedItemToComponentNameConverter : DraggedItemToComponentPropertyConverterBase {
		protected override object GetComponentProperty(ReportExplorer.IReportExplorerItem item) {
			return item.ControlName;
		}
	}
}
