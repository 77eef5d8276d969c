/*
 * Adds a readable and writable ControlName to an item that exposes its XRObject.
 */
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public interface IXRComponentDiagramItem : IXRDiagramItem {
		string ControlName { get; set; }
	}
}
