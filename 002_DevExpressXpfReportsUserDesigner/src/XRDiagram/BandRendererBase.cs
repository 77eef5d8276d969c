/*
 * Renders a band's image region only when the band is in a usable state. The explicit interface
 * method checks the band, then hands off to the abstract Render that subclasses supply.
 */
using System.Drawing;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram
{
    public abstract class BandRendererBase : INativeImageRegionRenderer
    {
        protected BandRendererBase(Band band)
        {
            Guard.ArgumentNotNull(band, "band");
            Band = band;
        }
        protected Band Band { get; private set; }
        void INativeImageRegionRenderer.Render(Graphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor)
        {
            // The && terms bind first, so a VerticalBandsContainer always renders. Any other band
            // needs a parent and a report, and must not be a DetailReportBand.
            if (Band.Parent != null && Band.Report != null && !(Band is DetailReportBand) || Band is VerticalBandsContainer)
            {
                Render(graphics, invalidateRect, viewPort, zoomFactor);
            }
        }
        protected abstract void Render(Graphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor);
    }
}
