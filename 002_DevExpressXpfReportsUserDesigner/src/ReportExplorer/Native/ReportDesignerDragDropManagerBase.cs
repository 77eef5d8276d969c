/*
 * Shared base for the report designer drag-drop managers: it keeps the target diagram and computes
 * where a dragged item would land. Subclasses supply the dragged item, drag-state updates and drop
 * handling, and call GetSnapResult to place the item.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public abstract class ReportDesignerDragDropManagerBase {
        private readonly XRDiagramControl diagram;

        protected ReportDesignerDragDropManagerBase(XRDiagramControl diagram) {
            this.diagram = diagram;
        }

        protected XRDiagramControl Diagram {
            get { return diagram; }
        }

        internal abstract void UpdateDragState(DragEventArgs e, ref bool hideAdorner);

        internal abstract void DoDropActionInternal(Point diagramMousePosition);
        public abstract void DoDropAction(DragEventArgs e);
        public abstract IDiagramItem DraggedItem { get; }

        protected SnapResult<Rect> GetSnapResult(Point mousePosition, IDiagramItem item) {
            // Holding Alt turns off grid snapping for this position.
            bool snapToGrid = (Keyboard.Modifiers & ModifierKeys.Alt) == 0;
            SnapInfo snapInfo = Diagram.GetSnapInfo(LinqExtensions.Yield(item), mousePosition, snapToGrid, true);
            var rect = MathHelper.GetCenteredRect(mousePosition, item.Bounds().Size);
            // For an item not yet in the diagram, the left edge of the rect centered on the mouse
            // is clamped to -LeftPadding. For example, mouse x 10 and width 100 give left -40,
            // which becomes -20 when LeftPadding is 20.
            if (!item.IsInDiagram())
                rect = rect.SetLeft(Math.Max(-Diagram.LeftPadding, rect.Left));
            SnapResult<Rect> result = snapInfo.SnapRectLocation(rect);
            return result;
        }

        public abstract bool ShowPreview { get; }
    }
}
