/*
 * Adorner for picture box items that only wraps its diagram item and takes its own default style.
 */
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPictureBoxIconAdorner : XRAdorner {
		static XRPictureBoxIconAdorner() {
			DependencyPropertyRegistrator<XRPictureBoxIconAdorner>.New().
				OverrideDefaultStyleKey();
		}
		public XRPictureBoxIconAdorner(Xpf.Diagram.DiagramItem item) : base(item) { }
	}
}
