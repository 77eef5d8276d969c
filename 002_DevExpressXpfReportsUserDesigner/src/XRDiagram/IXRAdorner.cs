/*
 * Internal contract telling whether an adorner sits in a vertical band and which DiagramItem it
 * serves.
 */
using DevExpress.Xpf.Diagram;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	interface IXRAdorner {
		bool IsInVerticalBand { get; }
		DiagramItem DiagramItem { get; }
	}
}
