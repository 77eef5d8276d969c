/*
 * Describes the top margin band. It reports that it cannot be deleted, and it uses its own
 * controller, whose only change is to always request a band border adorner.
 */
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class TopMarginBandDiagramItem : BandDiagramItem {
		protected internal override bool CanDeleteBand {
			get {
				return false;
			}
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new TopMarginBandController(this);
		}
		protected class TopMarginBandController: BandDiagramItemController {
			public TopMarginBandController(BandDiagramItem item) : base(item) { }
			protected internal override bool NeedToCreateBandBorderAdorner() {
				return true;
			}
		}
	}
}
