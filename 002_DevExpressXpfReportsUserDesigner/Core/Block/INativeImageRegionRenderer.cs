using System.Drawing;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>Draws a region of the design surface (a band's background) with GDI+ at the given zoom.</summary>
    public interface INativeImageRegionRenderer {
        void Render(Graphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor);
    }
}
