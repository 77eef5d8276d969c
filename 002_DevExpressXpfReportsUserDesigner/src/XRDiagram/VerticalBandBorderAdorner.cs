/*
 * A border adorner for vertical band items that uses its own style.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class VerticalBandBorderAdorner : BandBorderAdorner {
		public VerticalBandBorderAdorner(VerticalBandDiagramItemBase diagramItem) : base(diagramItem) {
			// Without this, the default style key of BandBorderAdorner would apply.
			base.DefaultStyleKey = typeof(VerticalBandBorderAdorner);
		}
	}
}
