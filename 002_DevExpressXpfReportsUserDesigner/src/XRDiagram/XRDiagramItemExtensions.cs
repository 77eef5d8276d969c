/*
 * Reads the report object behind a diagram item, which must implement IXRDiagramItem; GetXRObject
 * throws on a type mismatch, while TryGetXRObject returns null.
 */
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class XRDiagramItemExtensions {
		public static T GetXRObject<T>(this IDiagramItem d) {
			return (T)((IXRDiagramItem)d).XRObject;
		}
		public static T TryGetXRObject<T>(this IDiagramItem d) where T : class {
			return ((IXRDiagramItem)d).XRObject as T;
		}
	}
}
