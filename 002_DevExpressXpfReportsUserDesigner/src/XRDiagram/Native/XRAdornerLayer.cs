/*
 * Positions report designer adorners and clips those that report a vertical band offset so they do
 * not draw past the page width of their vertical-bands container. UpdateSelectionAdorners
 * reapplies UpdateAdorner to every adorner, which sets bounds, the optional clip, zoom, offset,
 * location, viewport and viewbox.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	public class XRAdornerLayer : AdornerLayer {
		public XRAdornerLayer(DiagramControl diagram) : base(diagram) {
		}
		public void UpdateSelectionAdorners() {
			adorners.ForEach(UpdateAdorner);
		}
        internal override void UpdateAdorner(Adorner adorner) {
            if (diagram.layersHost != null) {
                Rect bounds = GetBounds(adorner);
                adorner.AdornerElement.SetBounds(bounds);
                IXRAdorner xrAdorner = adorner.AdornerElement as IXRAdorner;
                double? verticalOffset = xrAdorner?.GetVerticalBandOffset();
                if (verticalOffset.HasValue) {
                    adorner.AdornerElement.Clip = GetClipGeometry(adorner, xrAdorner, bounds, verticalOffset.Value);
                }
                SetZoom(adorner.AdornerElement, zoom);
                SetOffset(adorner.AdornerElement, offset);
                SetLocation(adorner.AdornerElement, adorner.Bounds.Location.ScalePoint(zoom));
                SetViewport(adorner.AdornerElement, viewport);
                SetViewbox(adorner.AdornerElement, diagram.Controller.ActualDrawingBounds.Size);
            }
        }

	    private Geometry GetClipGeometry(Adorner adorner, IXRAdorner xrAdorner, Rect displayRect, double verticalOffset) {
	        // Selection, band selection and smart-tag adorners are not clipped.
	        if (xrAdorner is XRSelectionAdorner || xrAdorner is BandSelectionAdorner || xrAdorner is XRControlSmartTagAdorner)
	            return null;
	        // Trims the item's parent chain to the part between it and a
	        // VerticalBandsContainerDiagramItem; with no such ancestor the array is empty and no
	        // clip is applied.
	        IDiagramItem[] parents = xrAdorner.DiagramItem.GetParentsIncludingSelf().Reverse().SkipWhile(x => !(x is VerticalBandsContainerDiagramItem)).Reverse().ToArray();
	        IDiagramItem rootParent = parents.LastOrDefault();
	        if (rootParent == null)
	            return null;
	        double pageWidth = rootParent.Bounds().Width;
	        Rect offsetBounds = new Rect(parents.Aggregate(new System.Windows.Point(0, 0), (point, item) => point.OffsetPoint(item.Position)),
	            xrAdorner.DiagramItem.Bounds().Size);
	        double leftTreshold = Math.Max(-adorner.Bounds.X, 0);
	        // Visible width is the item width minus its overflow past pageWidth plus
	        // verticalOffset, minus the part left of zero. Example: width 100, right edge 600,
	        // page 550, offset 0 and threshold 0 give 50.
	        double width = Math.Max(offsetBounds.Width - (offsetBounds.Right - pageWidth - verticalOffset) - leftTreshold, 0);
	        // The crop adds 10 pixels above and below, and on the left and right when those sides
	        // are not cut; a zero crop width hides the adorner.
	        Rect displayCropRect = new Rect((leftTreshold == 0 ? -10 : leftTreshold) * zoom, -10, (leftTreshold == 0 ? width + 10 : leftTreshold + width - displayRect.Width >= 0 ? displayRect.Width + 10 : width) * zoom, displayRect.Height + 20);
	        ((FrameworkElement)xrAdorner).Visibility = displayCropRect.Width > 0 ? Visibility.Visible : Visibility.Hidden;
		    return new RectangleGeometry(displayCropRect);
	    }
	}
}
