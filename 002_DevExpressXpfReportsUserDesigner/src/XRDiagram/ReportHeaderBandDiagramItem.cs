/*
 * Defines the diagram item for the report header band. It supplies the report header smart tag
 * view model and limits what the band accepts: at most one table of contents, and only while the
 * band sits directly under the diagram root.
 */
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class ReportHeaderBandDiagramItem: BandDiagramItem {
		static ReportHeaderBandDiagramItem() {
			Mvvm.UI.Native.DependencyPropertyRegistrator<ReportHeaderBandDiagramItem>.New()
#pragma warning disable DX0002
				.OverrideDefaultStyleKey()
#pragma warning restore DX0002
			;
		}
		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new ReportHeaderBandSmartTagViewModel(reportModel);
		}
		protected internal override bool CanAddItem(DiagramItem item) {
			if(item is XRTableOfContentsDiagramItem) {
				DiagramItem firstTableOfContent = Items.FirstOrDefault(x => x is XRTableOfContentsDiagramItem);
				// Re-adding the item that already is the band's table of contents passes, and a
				// second, distinct one is refused.
				return ParentItem is XRDiagramRoot && (firstTableOfContent == null || firstTableOfContent == item);
			}
			return true;
		}
	}
}
