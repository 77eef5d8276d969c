/*
 * A base for behaviors that start drags from a framework element. It tracks a left-button press
 * position shared with subclasses, and subclasses decide in OnMouseMoveAction when and what to
 * drag. The start position is set on mouse down and cleared on mouse up of the same button or on
 * mouse leave. A subclass also clears it once a drag begins. During a drag, the base supplies
 * cursor feedback, using a custom cursor for move effects.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using System;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Mvvm.Native;
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class DragDropBehaviorBase : Behavior<FrameworkElement> { 
		#region Static
		static readonly Cursor applyCursor;
		/// <summary>
		/// If loading the cursor resource fails, the exception is swallowed and applyCursor stays
		/// null, so Move feedback falls back to the default cursors.
		/// </summary>
		static DragDropBehaviorBase() {
			try {
				applyCursor = new Cursor(AssemblyHelper.GetResourceStream(typeof(ChartDataBindingControl).Assembly, "Images/ChartDesigner/DataControl/Apply.cur", true));
			} catch(Exception) { }
		}
		#endregion static
		/// <summary>
		/// Non-null only while a press is pending and no drag has started from it.
		/// </summary>
		Point? startPosition; 
		MouseButton startButton;
		protected Point? StartPosition { get { return startPosition; } set { startPosition = value; } }
		protected MouseButton StartButton { get { return startButton; } } 
		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.GiveFeedback += DragSource_GiveFeedback;
			// handledEventsToo is true so presses still arrive when a child control, such as a
			// grid cell editor, has already handled them.
			AssociatedObject.AddHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown), true);
			AssociatedObject.AddHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(OnMouseUp), true);
			AssociatedObject.AddHandler(Mouse.MouseMoveEvent, new MouseEventHandler(OnMouseMove), true);
			AssociatedObject.AddHandler(Mouse.MouseLeaveEvent, new MouseEventHandler(OnMouseLeave), true);
		}
		protected override void OnDetaching() {
			AssociatedObject.GiveFeedback -= DragSource_GiveFeedback;
			AssociatedObject.RemoveHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown));
			AssociatedObject.RemoveHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(OnMouseUp));
			AssociatedObject.RemoveHandler(Mouse.MouseMoveEvent, new MouseEventHandler(OnMouseMove));
			AssociatedObject.RemoveHandler(Mouse.MouseLeaveEvent, new MouseEventHandler(OnMouseLeave));
			base.OnDetaching();
		}
		void OnMouseMove(object sender, MouseEventArgs e) {
			// Positions are relative to the associated element, the same frame as the stored start
			// position.
			OnMouseMoveAction(e.GetPosition(AssociatedObject));
		}
		protected abstract void OnMouseMoveAction(Point mousePosition);
		protected static ReportExtensions.BindingData GetEmptyBindingData() {
			// Used as the payload when the drag source has no binding data of its own.
			return new ReportExtensions.BindingData(null, string.Empty);
		}
		void DragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e) {
			switch(e.Effects) {
				case DragDropEffects.Move:
					// The default cursor is kept only when no custom cursor was loaded; otherwise
					// it is replaced by the apply cursor.
					e.UseDefaultCursors = applyCursor == null;
					applyCursor.Do<Cursor>(x => Mouse.SetCursor(x));
					break;
				case DragDropEffects.Link:
					// Link shows the "not allowed" cursor.
					Mouse.SetCursor(Cursors.No);
					break;
				default:
					e.UseDefaultCursors = true;
					break;
			}
			// Marked handled so the cursor choice made here is kept.
			e.Handled = true;
		}
		void OnMouseUp(object sender, MouseButtonEventArgs e) {
			// Only releasing the button that started the press cancels the pending drag.
			if(e.ChangedButton == startButton) {
				startPosition = null;
				e.Handled = true;
			}
		}
		void OnMouseLeave(object sender, MouseEventArgs e) {
			startPosition = null;
		}
		void OnMouseDown(object sender, MouseButtonEventArgs e) {
			// Only the left button arms a drag, and a press already pending is not overwritten;
			// with StartButton set here, it is always Left.
			if(e.ChangedButton == MouseButton.Left && startPosition == null) {
				e.Handled = true;
				startPosition = e.GetPosition(AssociatedObject);
				startButton = e.ChangedButton;
			}
		}
	}
}
