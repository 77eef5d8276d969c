/*
 * Wraps a drag of one existing diagram item so report explorer code can read the dragged item and
 * its drag data through the common drag-drop manager base. Only the item, the drag data and the
 * preview flag are served. The drag-state and drop members throw NotSupportedException, so drag
 * events must not be routed through this manager.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public class DiagramDragDropManager : ReportDesignerDragDropManagerBase {
        private readonly DiagramDragDropData diagramDragDropData;
        private readonly IDiagramItem draggedItem;

        public DiagramDragDropManager(DiagramDragDropData dragDropData, XRDiagramControl diagram)
            : base(diagram) {
            this.diagramDragDropData = dragDropData;
            // Single() requires the move set to hold exactly one source item; zero or several
            // source items throw InvalidOperationException here, in the constructor.
            draggedItem = dragDropData.GetItems(MoveEffect.Move).SourceItems.Single();
        }

        public override IDiagramItem DraggedItem {
            get { return draggedItem; }
        }

        internal DiagramDragDropData DragDropData {
            get { return diagramDragDropData; }
        }

        internal override void UpdateDragState(DragEventArgs e, ref bool hideAdorner) {
            throw new NotSupportedException();
        }

        internal void UpdateDragStateCore(Action<DragDropEffects> setEffectAction, Point diagramMousePosition, ref bool hideAdorner) {
            throw new NotSupportedException();
        }

        public override void DoDropAction(DragEventArgs e) {
            throw new NotSupportedException();
        }

        internal override void DoDropActionInternal(Point diagramMousePosition) {
            throw new NotSupportedException();
        }

        public override bool ShowPreview {
            get { return true; }
        }
    }
}
