/*
 * Lets the user drag a data member back out of a drop-target control once the left-button press
 * passes the drag threshold. The payload is the control's binding data, or empty binding data when
 * the control has none.
 */
using System.Windows;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class DataMemberDropTargetControlBehavior : DragDropBehaviorBase {
		protected override void OnMouseMoveAction(Point mousePosition) {
			var dropTargetControl = (DataMemberDropTargetControlBase)AssociatedObject;
			if(StartPosition != null) {
				if(mousePosition.IsDragGesture(StartPosition.Value)) {
					// Reset first so a single press starts at most one drag.
					StartPosition = null;
					if(StartButton == System.Windows.Input.MouseButton.Left) {
						var dragData = new DataObject(dropTargetControl.GetBindingData() ?? GetEmptyBindingData());
						dragData.SetData("DragSource", dropTargetControl);
						DragDrop.DoDragDrop(dropTargetControl, dragData, DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
					}
				}
			}
		}
	}
}
