/*
 * A selection-part adorner for a band item. Its item and vertical-band flag are plain get-only
 * properties, fixed when it is constructed.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandSelectionAdorner : Control<BandSelectionAdorner>, ISelectionPartAdorner, IXRAdorner {
		public bool IsInVerticalBand { get; }
		public DiagramItem DiagramItem { get; }
		public BandSelectionAdorner(XRDiagramControl diagram, BandDiagramItemBase bandItem) {
			AdornerLayer.SetForceBoundsRounding(this, true);
			DiagramItem = bandItem;
			IsInVerticalBand = bandItem.IsInVerticalBand();
		}
	}
}
