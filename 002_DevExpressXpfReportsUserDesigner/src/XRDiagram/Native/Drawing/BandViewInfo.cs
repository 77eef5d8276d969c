/*
 * Carries the drawing state of one report band. The caller sets its bounds, grid, margins, zoom
 * and viewport offset, while the control list and warning maps are read through the supplied
 * provider on each access.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.Design.View;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.Drawing {
	public class BandViewInfo : IBandViewInfoEx {
		readonly IBandControlsProvider bandControlsProvider;
		public IList BandControls => bandControlsProvider.BandControls;
		public Band Band { get; private set; }
		public RectangleF BandBoundsF { get; set; }
		public RectangleF WatermarkBounds { get; set; }
		public Image GridPattern { get; set; }
		public float GridPatternCellWidth { get; set; }
		public int LeftMargin { get; set; }
		public int RightMargin { get; set; }
		public bool Expanded { get; set; }
		public float ZoomFactor { get; set; }
		public double ViewportLeft { get; set; }
		public BandViewInfo(Band band, IBandControlsProvider bandControlsProvider)
		{
			Band = band;
			this.bandControlsProvider = bandControlsProvider;
		}
		/// <summary>
		/// Reads through Band.RootReport on each access, so it follows the report the band
		/// currently belongs to.
		/// </summary>
		public RectangleF ReportClientRectangle => ((XRControl)Band.RootReport).ClientRectangleF;
		public Dictionary<XRControl, XRControlWarning> ControlsInfo => bandControlsProvider.ControlsInfo;
		public Dictionary<XRControl, XRControlWarning> XBandControlsInfo => bandControlsProvider.XBandControlsInfo;
	}
}
