/*
 * Paints one report band onto a GDI+ surface in the diagram designer. Render sets smoothing for
 * the zoom, fills a white page background and clips to the band's on-screen rectangle. It then
 * builds the band's view info for the zoom, draws it with a BandViewPainter and restores the
 * caller's clip. The clip rectangle is the diagram item's bounds, mapped through the diagram's
 * logic-to-display transform and multiplied by the scale callback. Subclasses change single steps:
 * vertical bands drop the margins and clip to their container, and the vertical-bands container
 * adds a grey fill.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	using GdiGraphics = System.Drawing.Graphics;
	using System.Drawing.Drawing2D;
	using System.Drawing;
	using DevExpress.Data.Utils;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Core.Native;
	using DevExpress.Xpf.Printing;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.XtraReports.Design.View;
	public class BandRenderer : BandRendererBase {
		readonly BandViewInfoBuilder builder;
		readonly PrintingSystemBase psRender;
		readonly Action<XRControl, bool> hasWarningDelegate;
		/// <summary>
		/// Taken from the report's printing system in the constructor; Render passes the graphics
		/// to its BeforeRender through Do before anything is drawn.
		/// </summary>
		readonly GdiPlusImageRenderHook gdiPlusImageRenderHook;
		readonly Func<double> getScale;
		readonly Func<Band, XRDiagramItem> getItem;
		protected Func<Band, XRDiagramItem> GetBandItem {
			get {return getItem; }
		}

		protected Func<double> GetScale {
			get { return getScale; }
		}
		/// <summary>
		/// Only report and psRender are guarded; getScaleX is stored as getScale and later applied
		/// to both axes of the clip rectangle.
		/// </summary>
		public BandRenderer(Band band, XtraReport report, Func<Band, XRDiagramItem> getItem, PrintingSystemBase psRender, Action<XRControl, bool> hasWarningDelegate, Func<double> getScaleX)
			: base(band) {
			DevExpress.Utils.Guard.ArgumentNotNull(report, "report");
			DevExpress.Utils.Guard.ArgumentNotNull(psRender, "psRender");
			this.builder = new BandViewInfoBuilder(report);
			this.psRender = psRender;
			this.getScale = getScaleX;
			this.hasWarningDelegate = hasWarningDelegate;
			this.getItem = getItem;
			this.gdiPlusImageRenderHook = report.PrintingSystem.GetService<GdiPlusImageRenderHook>();
		}
		protected override void Render(GdiGraphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor) {
			// High-quality smoothing is used only when zoomed out below 100%.
			graphics.SmoothingMode = zoomFactor < 1 ? SmoothingMode.HighQuality : SmoothingMode.Default;
			gdiPlusImageRenderHook.Do(x=>x.BeforeRender(graphics));
			// Saved so that the final SetClip hands the caller back its own clip region.
			RectangleF clipBounds = graphics.ClipBounds;
			RectangleF clipRect = GetClipRect(graphics);
			// The order decides what the white fill covers: a vertical band clips first, so its
			// background stays inside the container rectangle. Other bands fill first, unclipped,
			// so the margin areas beside the band are painted too.
			if(this is VerticalBandRenderer) {
				graphics.SetClip(clipRect);
				DrawBackground(invalidateRect, graphics, zoomFactor);
			}
			else {
				DrawBackground(invalidateRect, graphics, zoomFactor);
				graphics.SetClip(clipRect);
			}
			// Scale 1 is passed, so the builder gets the zoom alone, e.g. zoom 1.5 builds at 1.5f.
			IBandViewInfoEx bandViewInfo = GetBandViewInfo(1, zoomFactor, viewPort);
			// A null view info leaves only the background painted; the clip is still restored
			// below.
			if(bandViewInfo != default(IBandViewInfoEx)) {
				using(GraphicsCache cache = new GraphicsCache(graphics)) {
					graphics.SetClip(clipRect);
					var bandViewPainter = new BandViewPainter(null, psRender, hasWarningDelegate);
					bandViewPainter.Draw(bandViewInfo, cache);
				}
			}
			graphics.SetClip(clipBounds);
		}

		protected virtual RectangleF GetClipRect(GdiGraphics graphics) {
			XRDiagramItem currentDiagramItem = getItem(Band);
			// The diagram is cast directly to XRDiagramControl, so any other diagram type throws
			// InvalidCastException here.
			Rect newRect = currentDiagramItem.DiagramBounds().TransformRect(((XRDiagramControl)currentDiagramItem.GetDiagram()).layersHost.Controller.CreateLogicToDisplayTransform());
			var scale = getScale();
			newRect.Scale(scale, scale);
			Rectangle r = newRect.ToWinFormsRectangle();
			return r;
		}

		protected virtual void DrawBackground(Rect invalidateRect, GdiGraphics graphics, double zoomFactor) {
			// Target DPI for the margins: the zoom times 96, e.g. zoom 1.25 gives 120. The report
			// margins are converted from the report's Dpi to this value.
			var pivot = zoomFactor * 96.0d;
			double width = invalidateRect.Width;
			XtraReport r = (GetBandItem(Band).GetDiagram().RootItem as XtraReportDiagramItem)?.XRObject;
			// Without an XtraReport behind the root diagram item no background is drawn.
			if(r == null) {
				return;
			}
			int leftMarginWidth = GraphicsUnitConverter.Convert(r.Margins.Left, r.Dpi, (float)pivot);
			int rightMarginWidth = GraphicsUnitConverter.Convert(r.Margins.Right, r.Dpi, (float)pivot);
			System.Windows.Point topLeft = invalidateRect.TopLeft;
			// Drawing the left margin widens the fill from the same start. Skipping it shifts the
			// start right instead. With invalidate width 500 and margins of 96: a normal band
			// fills 692 from the left edge, while a vertical band fills 500 starting 96 to the
			// right.
			if(ShouldDrawLeftMargin()) {
				width += leftMarginWidth;
			} else {
				topLeft.X += leftMarginWidth;
			}
			if(ShouldDrawRightMargin()) {
				width += rightMarginWidth;
			}
			System.Windows.Size size = new System.Windows.Size(width, invalidateRect.Height);
			Rect rect = new Rect(topLeft, size);
			graphics.FillRectangle(new SolidBrush(Color.White), rect.ToRectangleF(GraphicsDpi.Pixel));
		}

		/// <summary>
		/// Overridable hooks for DrawBackground; the base draws both margins.
		/// </summary>
		protected virtual bool ShouldDrawLeftMargin() {
			return true;
		}

		protected virtual bool ShouldDrawRightMargin() {
			return true;
		}

		protected virtual IBandViewInfoEx GetBandViewInfo(double scale, double zoomFactor, Rect viewPort) {
			// Zoom and scale are multiplied as floats, and the viewport is passed in pixel units.
			return builder.Build(Band, (float)zoomFactor * (float)scale, viewPort.ToRectangleF(GraphicsDpi.Pixel));
		}
	}

	/// <summary>
	/// Adds no behavior of its own; only the type differs from BandRenderer.
	/// </summary>
	public class SubBandRenderer : BandRenderer {
		public SubBandRenderer(Band band, XtraReport report, Func<Band, XRDiagramItem> getItem, PrintingSystemBase psRender, Action<XRControl, bool> hasWarningDelegate, Func<double> getScaleX)
			: base(band, report, getItem, psRender, hasWarningDelegate, getScaleX) {
		}
	}
	public class VerticalBandsContainerRenderer : BandRenderer {
		public VerticalBandsContainerRenderer(Band band, XtraReport report, Func<Band, XRDiagramItem> getItem, PrintingSystemBase psRender, Action<XRControl, bool> hasWarningDelegate, Func<double> getScaleX)
			: base(band, report, getItem, psRender, hasWarningDelegate, getScaleX) {
		}
		/// <summary>
		/// Paints white through the base first, then grey over a rectangle of the invalidated size
		/// shifted right by the left margin. The left margin therefore stays white, and the grey
		/// runs one margin width past the right of the invalidated area.
		/// </summary>
		protected override void DrawBackground(Rect invalidateRect, GdiGraphics graphics, double zoomFactor) {
			base.DrawBackground(invalidateRect, graphics, zoomFactor);
			var pivot = zoomFactor * 96.0d;
			XtraReport r = (GetBandItem(Band).GetDiagram().RootItem as XtraReportDiagramItem)?.XRObject;
			if(r == null) {
				return;
			}
			int leftMarginWidth = GraphicsUnitConverter.Convert(r.Margins.Left, r.Dpi, (float)pivot);
			System.Windows.Point topLeft = invalidateRect.TopLeft;
			topLeft.X += leftMarginWidth;
			Rect rect = new Rect(topLeft, invalidateRect.Size);
			graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 236, 236, 236)), rect.ToRectangleF(GraphicsDpi.Pixel));
		}
	}

	public class VerticalBandRenderer : BandRenderer {
		public VerticalBandRenderer(Band band, XtraReport report, Func<Band, XRDiagramItem> getItem, PrintingSystemBase psRender, Action<XRControl, bool> hasWarningDelegate, Func<double> getScaleX)
			: base(band, report, getItem, psRender, hasWarningDelegate, getScaleX) {
		}
		protected override bool ShouldDrawLeftMargin() {
			return false;
		}
		protected override bool ShouldDrawRightMargin() {
			return false;
		}

		/// <summary>
		/// Just calls the base; the vertical-specific order of clipping and filling comes from the
		/// type test inside BandRenderer.Render.
		/// </summary>
		protected override void Render(GdiGraphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor) {
			base.Render(graphics, invalidateRect, viewPort, zoomFactor);
		}

		protected override RectangleF GetClipRect(GdiGraphics graphics) {
			XRDiagramItem currentDiagramItem = GetBandItem(Band);
			XRDiagramControl diagram = currentDiagramItem.GetDiagram() as XRDiagramControl;
			// The clip uses the enclosing container's bounds, not the band's own. Single throws
			// unless exactly one VerticalBandsContainerDiagramItem is among the parents.
			VerticalBandsContainerDiagramItem container = currentDiagramItem.GetParents().OfType<VerticalBandsContainerDiagramItem>().Single();
			Rect newRect = container.DiagramBounds();
			newRect = newRect.TransformRect(diagram.layersHost.Controller.CreateLogicToDisplayTransform());
			var scale = GetScale();
			newRect.Scale(scale, scale);
			Rectangle r = newRect.ToWinFormsRectangle();
			return r;
		}
	}
}
