/*
 * Handles dragging a new item from the toolbox onto the report diagram. UpdateDragState and
 * DoDropAction turn the WPF drag position into document coordinates and pass it to the Core and
 * Internal methods. Those methods decide whether the point has an insert target and, on drop, draw
 * the item at the snapped location.
 */
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public class ToolBoxDragDropManager : ReportDesignerDragDropManagerBase {
        private readonly IDiagramItem draggedItem;

        public ToolBoxDragDropManager(ToolBoxDragDropData dragDropData, XRDiagramControl diagram)
            : base(diagram) {
            draggedItem = dragDropData.Item;
        }

        public override IDiagramItem DraggedItem {
            get { return draggedItem; }
        }

        public override bool ShowPreview {
            get { return true; }
        }

        internal override void UpdateDragState(DragEventArgs e, ref bool hideAdorner) {
            UpdateDragStateCore(x => e.Effects = x, Diagram.PointToDocument(e.GetPosition(Diagram)), ref hideAdorner);
        }

        internal void UpdateDragStateCore(System.Action<DragDropEffects> setEffectAction, Point diagramMousePosition, ref bool hideAdorner) {
            Diagram.SelectItem(Diagram.RootItem());
            // hideAdorner becomes true when no insert target exists at the point, and the drag
            // effect is then None; otherwise the effect is Move.
            hideAdorner = Diagram.FindInsertTargetAtPoint(new OffSetData(default(Point), diagramMousePosition), draggedItem.Yield(), draggedItem.Yield(), null) == null;
            setEffectAction(hideAdorner ? DragDropEffects.None : DragDropEffects.Move);
        }

        public override void DoDropAction(DragEventArgs e) {
            DoDropActionInternal(Diagram.PointToDocument(e.GetPosition(Diagram)));
        }

        internal override void DoDropActionInternal(Point diagramMousePosition) {
            // The drawn rectangle is the snapped one from GetSnapResult, centered on the mouse and
            // subject to the Alt and padding rules there.
            Diagram.DrawItemAtPoint(draggedItem, diagramMousePosition, GetSnapResult(diagramMousePosition, draggedItem).Result);
        }
    }
}
