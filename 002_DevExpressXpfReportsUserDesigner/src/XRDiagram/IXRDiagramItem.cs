/*
 * Exposes the underlying report object of a diagram item, typed only as object.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public interface IXRDiagramItem {
		object XRObject { get; }
	}
}
