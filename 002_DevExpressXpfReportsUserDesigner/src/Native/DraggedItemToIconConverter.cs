/*
 * Converter that yields the icon of the first dragged report explorer item.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DraggedItemToIconConverter : DraggedItemToComponentPropertyConverterBase {
		protected override object GetComponentProperty(ReportExplorer.IReportExplorerItem item) {
			return item.Icon;
		}
	}
}
