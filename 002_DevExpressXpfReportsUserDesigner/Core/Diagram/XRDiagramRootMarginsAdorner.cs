// The adorner that shades the report's left and right page margins on the surface; XRDiagramRoot binds
// its two margins to the zoomed page paddings. The copy lacks it; written from that caller.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>
    /// Draws two dashed gray vertical lines that mark the left and right page margins across the
    /// whole height of the control.
    /// </summary>
    public class XRDiagramRootMarginsAdorner : Control {
        /// <summary>
        /// AffectsRender makes WPF call OnRender again whenever a margin changes, so the lines
        /// follow the zoom.
        /// </summary>
        public static readonly DependencyProperty AdornerLeftMarginProperty = DependencyProperty.Register("AdornerLeftMargin", typeof(double), typeof(XRDiagramRootMarginsAdorner),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty AdornerRightMarginProperty = DependencyProperty.Register("AdornerRightMargin", typeof(double), typeof(XRDiagramRootMarginsAdorner),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
        public XRDiagramRootMarginsAdorner(XRDiagramControl diagram) {
            Diagram = diagram;
            // Turning off hit testing lets clicks and drags reach the report items lying under the
            // overlay.
            IsHitTestVisible = false;
        }
        public XRDiagramControl Diagram { get; private set; }
        public double AdornerLeftMargin { get { return (double)GetValue(AdornerLeftMarginProperty); } set { SetValue(AdornerLeftMarginProperty, value); } }
        public double AdornerRightMargin { get { return (double)GetValue(AdornerRightMarginProperty); } set { SetValue(AdornerRightMarginProperty, value); } }
        protected override void OnRender(DrawingContext drawingContext) {
            base.OnRender(drawingContext);
            var pen = new Pen(Brushes.Gray, 1) { DashStyle = DashStyles.Dash };
            drawingContext.DrawLine(pen, new Point(AdornerLeftMargin, 0), new Point(AdornerLeftMargin, ActualHeight));
            // The right line is measured in from the right edge. For example, with an ActualWidth
            // of 800 and a right margin of 50 it is drawn at x = 750, while a left margin of 40
            // puts the left line at x = 40.
            drawingContext.DrawLine(pen, new Point(ActualWidth - AdornerRightMargin, 0), new Point(ActualWidth - AdornerRightMargin, ActualHeight));
        }
    }
}
