/*
 * Adorner for table-cell diagram items; it adds only its own default style key on top of
 * XRAdorner.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableCellAdorner : XRAdorner {
		static XRTableCellAdorner() {
			DependencyPropertyRegistrator<XRTableCellAdorner>.New()
				.OverrideDefaultStyleKey();
		}
		public XRTableCellAdorner(DiagramItem item) : base(item) {
			
		}
	}
}
