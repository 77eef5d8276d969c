/*
 * Pairs a DiagramTool with the XRDiagramControl it belongs to, both read-only.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Toolbox {
	public interface IXRTool {
		DiagramTool Tool { get; }
		XRDiagramControl Diagram { get; }
	}
}
