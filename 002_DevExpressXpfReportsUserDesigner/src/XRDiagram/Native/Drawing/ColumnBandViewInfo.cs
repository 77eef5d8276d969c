/*
 * Extends band view info for multi-column bands, deriving column width and spacing from the
 * MultiColumn settings and from the zoom factor fixed at construction.
 */
using System.Drawing;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.Design.View;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.Drawing {
	internal class ColumnBandViewInfo : BandViewInfo, IColumnBandViewInfo {
		private MultiColumn multiColumn;
		private readonly float actualZoomFactor;
		public string MultiColumnText { get; set; }
		public ColumnBandViewInfo(Band band, MultiColumn multiColumn, IBandControlsProvider bandControlsProvider, float actualZoomFactor) : base(band, bandControlsProvider) {
			this.actualZoomFactor = actualZoomFactor;
			this.multiColumn = multiColumn;
		}
		public float GetUsefulColumnWidth() {
			return multiColumn.GetUsefulColumnWidth(BandBoundsF.Width, actualZoomFactor);
		}
		public float GetColumnSpacing() {
			return multiColumn.GetColumnSpacing(Band.Dpi);
		}
		/// <summary>
		/// Deflates the band bounds using the useful column width as the first inset, with the
		/// other three insets set to zero.
		/// </summary>
		RectangleF IColumnBandViewInfo.GetNonColumnBounds() {
			float width = GetUsefulColumnWidth();
			var rect = RectHelper.DeflateRect(BandBoundsF, width, 0, 0 ,0);
			return rect;
		}
	}
}
