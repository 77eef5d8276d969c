/*
 * A band item for the chart designer surface. It turns off the smart tag and the band header
 * adorner that the regular designer creates.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	public class ChartDesignerBandDiagramItem : BandDiagramItem {
		protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
			return new ChartDesignerBandDiagramItemController(this);
		}
		protected internal override bool ShouldCreateSmartTag {
			get { return false; }
		}
		/// <summary>
		/// Its only change is to suppress the header adorner for each band.
		/// </summary>
		protected class ChartDesignerBandDiagramItemController : BandDiagramItemController {
			public ChartDesignerBandDiagramItemController(BandDiagramItem item)
				: base(item) {
			}
			protected override bool NeedToCreateHeaderAdorner() {
				return false;
			}
		}
	}
}
