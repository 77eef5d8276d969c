/*
 * An IDiagramItem that holds child items in a DiagramItemCollection.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public interface IXRDiagramContainer : IDiagramItem {
		DiagramItemCollection Items { get; }
	}
}
