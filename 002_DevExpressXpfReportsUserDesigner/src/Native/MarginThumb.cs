/*
 * Lets the user drag a page margin edge in the report designer diagram. A drag is cancelled at
 * once unless both the diagram and the margin command are set. When a drag ends with a non-zero
 * horizontal change, the change is scaled by the diagram zoom and applied to the current left or
 * right padding. The result is floored at zero, capped at the page width plus that padding, and
 * passed to the command as a PageMarginSettings for MarginSide.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Printing.PreviewControl.Native;
using System.Windows.Controls.Primitives;
using DevExpress.XtraPrinting;
using System.Windows.Controls;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class MarginThumb : GridSplitter {
        /// <summary>
        /// This is a plain CLR property, so it can be set but not bound. Any value other than Left
        /// is treated as the right margin.
        /// </summary>
        public MarginSide MarginSide { get; set; }

        public static readonly DependencyProperty DiagramProperty;
        public static readonly DependencyProperty SetPageMarginCommandProperty;

        static MarginThumb() {
            DependencyPropertyRegistrator<MarginThumb>.New()
                .Register(d => d.Diagram, out DiagramProperty, (XRDiagramControl)null)
                .Register(d => d.SetPageMarginCommand, out SetPageMarginCommandProperty, (ICommand)null)
                .OverrideDefaultStyleKey();
        }

        public ICommand SetPageMarginCommand {
            get { return (ICommand)GetValue(SetPageMarginCommandProperty); }
            set { SetValue(SetPageMarginCommandProperty, value); }
        }

        public XRDiagramControl Diagram {
            get { return (XRDiagramControl)GetValue(DiagramProperty); }
            set { SetValue(DiagramProperty, value); }
        }

        public MarginThumb() {
            DragStarted += (s, e) => {
                // Cancelling here means OnDragCompleted receives Canceled and returns before it
                // touches the diagram or the command.
                if (SetPageMarginCommand == null || Diagram == null)
                    CancelDrag();
            };
            DragCompleted += OnDragCompleted;
        }

        private bool IsLeft { get { return MarginSide == MarginSide.Left; } }

        void OnDragCompleted(object sender, DragCompletedEventArgs e) {
            // A cancelled drag, or one with no horizontal movement, changes nothing.
            if (e.Canceled || e.HorizontalChange == 0)
                return;
            double newMargin = GetNewMargin(e.HorizontalChange, IsLeft ? Diagram.LeftPadding : Diagram.RightPadding);
            // Example: a page width of 600 and a left padding of 50 cap the new left margin at
            // 650.
            double maxMarginWidth = IsLeft ? Diagram.PageSize.Width + Diagram.LeftPadding : Diagram.PageSize.Width + Diagram.RightPadding;
            SetPageMarginCommand.Execute(new PageMarginSettings(MarginSide, Math.Min(newMargin, maxMarginWidth)));
        }
        double GetNewMargin(double horizontalChange, double currentMargin) {
            // The drag distance is divided by the zoom factor, so a 40-unit drag at zoom 2 moves
            // the margin by 20.
            horizontalChange = horizontalChange / Diagram.ZoomFactor;
            // Dragging right widens the left margin but narrows the right one, hence the sign
            // flip. For example, a right padding of 30 and a change of +10 give 20.
            double offset = IsLeft ? horizontalChange : -horizontalChange;
            return Math.Max(0, currentMargin + offset);
        }
    }
}
