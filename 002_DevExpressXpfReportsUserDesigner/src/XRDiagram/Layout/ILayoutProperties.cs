/*
 * Layout data that is told both the previous and the new DPI as floats.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	public interface ILayoutProperties {
		void UpdateDpi(float oldDpi, float newDpi);
	}
}
