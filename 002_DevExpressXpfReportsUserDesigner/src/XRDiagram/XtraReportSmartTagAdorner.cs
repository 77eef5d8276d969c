/*
 * Shows the report's smart tag: the adorner registers with the diagram's render layer, names the
 * report item as the smart tag owner, and places the smart tag window just below and to the right
 * of its button.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using DevExpress.Diagram.Core;
	public class XtraReportSmartTagAdorner : XRSmartTagAdornerBase {
		const int smartTagWindowPositionOffset = 2;
		public XtraReportSmartTagAdorner(XtraReportDiagramItem reportModel)
			: base(reportModel) {
			reportModel.Diagram.BindRenderLayerRootAdornerElement(this);
		}
		static XtraReportSmartTagAdorner() {
			DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<XtraReportSmartTagAdorner>.New()
				.OverrideDefaultStyleKey();
		}
		protected override ISmartTagOwner GetSmartTagOwner() {
			return ReportModel;
		}
		protected override Point GetSmartTagWindowPosition() {
			// Offsets the button's bottom-right corner by 2 on each axis before converting to
			// screen coordinates. Example: a 16x16 button gives the local point (18,18).
			return SmartTagButton.PointToScreen(new Point(SmartTagButton.ActualWidth + smartTagWindowPositionOffset, SmartTagButton.ActualHeight + smartTagWindowPositionOffset));
		}
	}
}
