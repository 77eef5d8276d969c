/*
 * Lays out the report designer's ruler adorners by overriding GetBounds for a vertical and a
 * horizontal ruler. Each ruler caches an edge of its scale element's default bounds (baseLeft or
 * baseTop) and positions the other adorners from that cached value. Until the scale has been
 * measured, that value stays at zero. The vertical ruler also shifts its scale background right to
 * clear the band header column and records that left edge for the ruler shadow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram
{
    public class XRVerticalRuler : VerticalRuler
    {
        double baseLeft, rulerLeft;
        double borderThickness;
        readonly XRDiagramControl xrDiagram;

        public XRVerticalRuler(XRDiagramControl diagram)
            : base(diagram)
        {
            xrDiagram = diagram;
        }

        internal override Rect GetBounds(AdornerLayer.Adorner adorner)
        {
            Rect adornerBounds = base.GetBoundsDefault(adorner);
            double rulerWdth = xrDiagram.RulerWidth;
            var scaleBackground = adorner.AdornerElement as XRVerticalRulerScaleBackground;
            const int maxNestingLevelDif = 1;
            if(scaleBackground != null) {
                // The threshold covers one more band header level than the deepest nesting, plus
                // the ruler. For example, with level width 20, max nesting 2 and ruler width 25,
                // the threshold is 85. If Left is 40, the offset is 45 and the background spans
                // from 60 to 85.
                double offset = GetOffsetForScaleBackground(xrDiagram.BandHeaderLevelWidth * (xrDiagram.MaxBandNestingLevel + maxNestingLevelDif) + rulerWdth, adornerBounds.Left);
                Rect bounds = adornerBounds.SetLeft(adornerBounds.Left - rulerWdth + offset).SetRight(adornerBounds.Left + offset);
                rulerLeft = bounds.Left;
                return bounds;
            }
            if(adorner.AdornerElement is BandHeaderAdorner) {
                return adornerBounds;
            }
            var scale = adorner.AdornerElement as XRVerticalRulerScale;
            if (scale != null)
                baseLeft = adornerBounds.Left;
            double borderThickness = this.borderThickness;
            adornerBounds = OrientationKind.Horizontal.SetSize(adornerBounds, rulerWdth - borderThickness);
            // The remaining adorners are placed so they end at the cached scale left edge.
            adornerBounds = OrientationKind.Horizontal.SetLocation(adornerBounds, baseLeft - rulerWdth);
            // The shadow is aligned with the background's left edge recorded above instead.
            if (adorner.AdornerElement is RulerShadow)
                adornerBounds = OrientationKind.Horizontal.SetLocation(adornerBounds, rulerLeft);
            return adornerBounds;
        }

        /// <summary>
        /// Returns how far the left edge falls short of the threshold, or 0 when it already reaches
        /// the threshold or lies beyond it.
        /// </summary>
        double GetOffsetForScaleBackground(double bandHeaderWithRulerWidth, double left)
        {
            double offset = 0;
            if(left < bandHeaderWithRulerWidth) {
                offset = bandHeaderWithRulerWidth - left;
            }
            return offset;
        }
    }
    public class XRHorizontalRuler : HorizontalRuler
    {
        double baseTop;
        public XRHorizontalRuler(XRDiagramControl diagram)
            : base(diagram)
        {
        }

        internal override Rect GetBounds(AdornerLayer.Adorner adorner)
        {
            double rulerWidth = ((XRDiagramControl)diagram).RulerWidth;
            Rect adornerBounds = base.GetBoundsDefault(adorner);
            if (adorner.AdornerElement is XRHorizontalRulerScale)
                baseTop = adornerBounds.Top;
            adornerBounds = OrientationKind.Vertical.SetSize(adornerBounds, rulerWidth);
            // The ruler sits directly above the cached scale top and is clamped at 0. For example,
            // with baseTop 10 and width 25, the top becomes 0 rather than -15.
            adornerBounds = OrientationKind.Vertical.SetLocation(adornerBounds, Math.Max(baseTop - rulerWidth, 0));
            return adornerBounds;
        }
    }
}
