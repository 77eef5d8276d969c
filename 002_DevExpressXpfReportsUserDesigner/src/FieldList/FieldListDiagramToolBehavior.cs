/*
 * Turns mouse gestures on the rows of a tree list into diagram tool commands that carry the
 * selected field-list nodes. A left or right press on a cell records the start point and the
 * button. A move far enough from that point then starts the drag tool, or the alternate drag tool
 * for a right drag or a Shift+left drag. A double-click runs the tool at once and sets a flag, so
 * the next release of the recorded button moves focus to the diagram's layers host. Releasing that
 * button or leaving the control ends the gesture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Interactivity.Internal;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	public class FieldListDiagramToolBehavior : Behavior<TreeListControl> {
		public static readonly DependencyProperty DiagramProperty;
		static FieldListDiagramToolBehavior() {
			DependencyPropertyRegistrator<FieldListDiagramToolBehavior>.New()
				.Register(x => x.Diagram, out DiagramProperty, null);
		}
		public DiagramControl Diagram {
			get { return (DiagramControl)GetValue(DiagramProperty); }
			set { SetValue(DiagramProperty, value); }
		}
		Point? startPosition;
		MouseButton startButton;
		bool forceFocus;
		public FieldListDiagramToolBehavior() {
			// The behavior attaches in the designer the same way it does at run time.
			InteractionHelper.SetBehaviorInDesignMode(this, InteractionBehaviorInDesignMode.AsInRuntime);
		}
		protected override void OnAttached() {
			base.OnAttached();
			// Passing true for handledEventsToo lets the behavior see mouse events even after the
			// tree list has marked them handled.
			AssociatedObject.AddHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown), true);
			AssociatedObject.AddHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(OnMouseUp), true);
			AssociatedObject.AddHandler(Mouse.MouseMoveEvent, new MouseEventHandler(OnMouseMove), true);
			AssociatedObject.AddHandler(Mouse.MouseLeaveEvent, new MouseEventHandler(OnMouseLeave), true);
		}
		protected override void OnDetaching() {
			AssociatedObject.RemoveHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown));
			AssociatedObject.RemoveHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(OnMouseUp));
			AssociatedObject.RemoveHandler(Mouse.MouseMoveEvent, new MouseEventHandler(OnMouseMove));
			AssociatedObject.RemoveHandler(Mouse.MouseLeaveEvent, new MouseEventHandler(OnMouseLeave));
			base.OnDetaching();
		}
		void OnMouseMove(object sender, MouseEventArgs e) {
			if(startPosition.HasValue) {
				if(AssociatedObject.SelectedItems.Count == 0) return;
				Point pos = e.GetPosition(AssociatedObject);
				// The distance comes from the diagram's MinDragDistance, or 0 when no diagram is
				// set.
				if(!MathHelper.IsDragGesture(pos, startPosition.Value, Diagram.Return((x) => x.MinDragDistance, () => 0d))) return;
				// The start point is cleared before the row check. One press therefore starts at
				// most one drag tool, and a press that first crosses the threshold outside a row
				// starts none.
				startPosition = null;
				RowControl row = LayoutHelper.FindParentObject<RowControl>((DependencyObject)AssociatedObject.InputHitTest(Mouse.GetPosition(AssociatedObject)));
				if(row == null) return;
				// A right-button drag, or a left-button drag with Shift held, picks the alternate
				// tool. A plain left-button drag picks the normal one.
				if(startButton == MouseButton.Right || (ModifierKeysHelper.GetKeyboardModifiers().HasFlag(ModifierKeys.Shift) && startButton == MouseButton.Left))
					Diagram.Do(x => x.Commands.StartDragToolAlternate.Execute(new AlternateFieldListNodeXRTool(GetSelectedItems())));
				else if(startButton == MouseButton.Left)
					Diagram.Do(x => x.Commands.StartDragTool.Execute(new FieldListNodeXRTool(GetSelectedItems())));
			}
		}
		List<FieldListNodeBase> GetSelectedItems() {
			return AssociatedObject.SelectedItems.Cast<FieldListNodeBase>().ToList();
		}
		void OnMouseUp(object sender, MouseButtonEventArgs e) {
			// Only the release of the button that began the gesture ends it. forceFocus can only
			// be true here after the double-click path.
			if(e.ChangedButton == startButton) {
				startPosition = null;
				e.Handled = true;
				if(forceFocus) {
					Diagram.layersHost.Focus();
					forceFocus = false;
				}
			}
		}
		void OnMouseLeave(object sender, MouseEventArgs e) {
			forceFocus = false;
			startPosition = null;
		}
		void OnMouseDown(object sender, MouseButtonEventArgs e) {
			if(!AllowProcess(e.OriginalSource as DependencyObject)) return;
			if(e.ChangedButton == MouseButton.Left || e.ChangedButton == MouseButton.Right) {
				if(!startPosition.HasValue) {
					e.Handled = true;
					// The double-click path returns before recording a start point, so no drag can
					// follow it.
					if(e.ClickCount == 2) {
						if(AssociatedObject.SelectedItems.Count == 0) return;
						Diagram.Do(x => x.Commands.UseTool.Execute(new FieldListNodeXRTool(GetSelectedItems())));
						forceFocus = true;
						return;
					}
					startPosition = e.GetPosition(AssociatedObject);
					startButton = e.ChangedButton;
				}
			}
		}
		bool AllowProcess(DependencyObject obj) {
			// Walks up from the clicked element until it reaches an element with a row handle or
			// runs out of parents; both cases return false. Reaching a cells control first allows
			// the gesture. Meeting the view, a scrollbar or an expand button first refuses it; for
			// example, a click on a node's expand button never starts a tool.
			for(DependencyObject i = obj; i != null && DataViewBase.GetRowHandle(i) == null; i = LayoutHelper.GetParent(i, false)) {
				if(i is TreeListView) return false;
				if(i is ScrollBar) return false;
				if(i is TreeListNodeExpandButton) return false;
				if(i is CellsControl) return true;
			}
			return false;
		}
	}
}
