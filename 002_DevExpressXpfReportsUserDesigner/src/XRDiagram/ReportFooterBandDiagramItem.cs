/*
 * Report footer band item with its own default style and smart tag. It also limits where a table
 * of contents may be placed.
 */
using System.Linq;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ReportFooterBandDiagramItem : BandDiagramItem {
        static ReportFooterBandDiagramItem() {
            DependencyPropertyRegistrator<ReportFooterBandDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new ReportFooterBandSmartTagViewModel(reportModel);
        }
		protected internal override bool CanAddItem(DiagramItem item) {
			// A table of contents is accepted only when this band sits directly under the diagram
			// root and holds no other table of contents. Re-adding the one it already holds
			// passes, and every item of any other type is accepted.
			if(item is XRTableOfContentsDiagramItem) {
				var tableOfContents = Items.FirstOrDefault(x => x is XRTableOfContentsDiagramItem);
				return (this.ParentItem() is XRDiagramRoot) && (tableOfContents == null || tableOfContents == item);
			}
			return true;
		}
    }
}
