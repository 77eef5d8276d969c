/*
 * Starts a drag from a field-list cell once the left-button press has moved past the drag
 * threshold. The cell's row data is the dragged node, and its binding data travels as the drag
 * payload.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class ChartDesignerFieldListDragDropBehavior : DragDropBehaviorBase { 
		protected override void OnMouseMoveAction(Point mousePostion) {
			LightweightCellEditor cell = (LightweightCellEditor)AssociatedObject;
			FieldListNodeBase node = (FieldListNodeBase)cell.RowData.Row;
			// List nodes are never draggable; only leaf fields start a drag.
			if(StartPosition != null && !node.IsListNode()) {
				if(mousePostion.IsDragGesture(StartPosition.Value)) {
					// Cleared before the drag begins so that one press starts at most one drag,
					// even though DoDragDrop blocks until the drop ends.
					StartPosition = null;
					if(StartButton == MouseButton.Left) {
						// Nodes without binding data still drag an empty payload rather than none.
						var dragData = new DataObject(node.BindingData ?? GetEmptyBindingData());
						// Lets drop targets identify the originating cell.
						dragData.SetData("DragSource", cell);
						DragDrop.DoDragDrop(cell, dragData, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
					}
				}
			}
		}
	}
}
