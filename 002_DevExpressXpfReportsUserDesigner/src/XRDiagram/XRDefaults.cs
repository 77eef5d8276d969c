/*
 * Default sizes for diagram controls, computed per XRControl type. The static constructor runs
 * once for each closed type T. It reads a temporary instance's default width and height and
 * converts them into a WPF size. Band sizes combine the page width with that height.
 */
using System.Windows;
using System.Drawing;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class XRDefaults<T> where T : XRControl, new() {
		static XRDefaults() {
			// The temporary control is disposed as soon as its default dimensions have been read.
			using (var xrControl = new T())
				Size = BoundsConverter.ToSize(new SizeF(xrControl.DefaultWidth, xrControl.DefaultHeight), MeasureUnits.Inches.Dpi);
		}
		public static System.Windows.Size Size { get; private set; }
		public static System.Windows.Size GetBandWidthSize(XRDiagramControl diagramControl) {
			return new System.Windows.Size(diagramControl.PageSize.Width, Size.Height);
		}
	}
}
