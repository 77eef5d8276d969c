/*
 * An input state that is active while a mouse button is held over a chart item. It lets
 * Control-drag scroll the chart or move an annotation, and Shift- or Alt-release zoom in or out. A
 * plain move past the drag distance hands off to the diagram's drag handlers. Creation selects the
 * annotation under the press point, and every release ends the state.
 */
using System;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public sealed class ChartMousePressedActiveInputState : MouseActiveInputState {
		readonly XRChartDiagramItem chartDiagramItem;
		readonly Func<System.Windows.Point, IMouseArgs, DiagramCursor> getCursor;
		readonly MouseUpHandler mouseUp;
		readonly StartNativeDragHandler startNativeDrag;
		readonly StartDragHandler startDrag;
		readonly System.Windows.Point startPosition;
		/// <summary>
		/// Chart changes are drawn on the render layer, so it is invalidated after each drag or
		/// zoom.
		/// </summary>
		readonly DiagramControlWithRenderLayer diagramControlWithRenderLayer;
		readonly MouseButtonKind changedButton;
		/// <summary>
		/// The previous drag position. Each Control-drag step measures its delta from this point
		/// and then moves it forward.
		/// </summary>
		System.Windows.Point lastDragPoint;
		readonly IAnnotationDragElement focusedAnnotation;
		readonly DevExpress.XtraCharts.Native.Chart chart;

		ChartMousePressedActiveInputState(IDiagramControl diagram, Func<System.Windows.Point, IMouseArgs, DiagramCursor> getCursor, IMouseArgs mouse, System.Windows.Point startPosition, MouseButtonKind changedButton, MouseUpHandler mouseUp, StartNativeDragHandler startNativeDrag, StartDragHandler startDrag, XRChartDiagramItem chartDiagramItem) : base(diagram, getCursor(startPosition, mouse), changedButton) {
			// The cast throws InvalidCastException unless the diagram is a
			// DiagramControlWithRenderLayer.
			this.diagramControlWithRenderLayer = (DiagramControlWithRenderLayer)diagram;
			this.startPosition = startPosition;
			this.mouseUp = mouseUp;
			this.startNativeDrag = startNativeDrag;
			this.startDrag = startDrag;
			this.getCursor = getCursor;
			this.chartDiagramItem = chartDiagramItem;
			chart = chartDiagramItem.XRObject.Chart;
			lastDragPoint = System.Windows.Input.Mouse.GetPosition(chartDiagramItem);
			this.changedButton = changedButton;
			// Looks up the annotation under the press point and selects it in the chart, passing
			// null when there is none. A non-null result later lets a drag go ahead even where the
			// chart itself cannot drag.
			focusedAnnotation = ChartNavigationHelper.GetFocusedAnnotationChartElementByPoint(lastDragPoint, chart);
			chart.AnnotationNavigation.DoSelect(focusedAnnotation, chartDiagramItem.XRObject);
		}

		protected sealed override InputResult MouseMove(IMouseArgs mouseArgs) {
			// The position is made relative to the chart item and truncated to whole pixels for
			// the chart API.
			var endDragPoint = MathHelper.GetOffset(chartDiagramItem.Position, mouseArgs.Position);
			var endP = new System.Drawing.Point((int)endDragPoint.X, (int)endDragPoint.Y);
			// The modifiers must equal Control exactly, so Ctrl+Shift does not drag the chart.
			// While Control is held, the diagram drag below never starts.
			if (mouseArgs.Modifiers == System.Windows.Input.ModifierKeys.Control) {
				if (chart.CanDrag(endP, changedButton == MouseButtonKind.Middle ? System.Windows.Forms.MouseButtons.Middle : System.Windows.Forms.MouseButtons.Left)
				|| focusedAnnotation != null) {
					var startDragX = (int)lastDragPoint.X;
					var startDragY = (int)lastDragPoint.Y;
					// Deltas come from the last step, not from the press point. For example, if
					// the last point was (10,20) and the mouse is now at (15,18), the distances
					// are (5,-2).
					var distanceX = endP.X - startDragX;
					var distanceY = endP.Y - startDragY;
					ChartScrollEventType chartScrollEventType = changedButton == MouseButtonKind.Middle ? ChartScrollEventType.MiddleMouseDrag : ChartScrollEventType.LeftButtonMouseDrag;
					chart.PerformDragging(startDragX, startDragY, distanceX, distanceY, chartScrollEventType, focusedAnnotation);
					diagramControlWithRenderLayer.InvalidateRenderLayer();
					// This stores the untruncated point, which is truncated again on the next
					// step.
					lastDragPoint = endDragPoint;
				}
			} else if (MathHelper.IsDragGesture(mouseArgs.Position, startPosition, diagram.MinDragDistance)
				&& mouseArgs.Modifiers != System.Windows.Input.ModifierKeys.Control) {
				// A native drag takes priority: its action is returned handled after this state
				// escapes. Otherwise startDrag's state is used, or the state simply escapes when
				// startDrag returns null.
				var action = startNativeDrag(diagram, mouseArgs, startPosition, button);
				if(action != null) {
					return Escape(mouseArgs).AsHandled(action);
				}
				return (startDrag(diagram, mouseArgs, startPosition, button) ?? Escape(mouseArgs)).AsHandled();
			}
			return base.MouseMove(mouseArgs);
		}

		protected sealed override InputState MouseUp(IMouseButtonArgs mouseArgs) {
			var endDragPoint = MathHelper.GetOffset(chartDiagramItem.Position, mouseArgs.Position);
			var endP = new System.Drawing.Point((int)endDragPoint.X, (int)endDragPoint.Y);
			// Shift alone zooms in and Alt alone zooms out, each only where the chart allows zoom.
			// Any other release does no zoom, but still repaints, calls the mouseUp handler and
			// leaves the state.
			if (mouseArgs.Modifiers == System.Windows.Input.ModifierKeys.Shift) {
				if (chart.CanZoom(endP)) {
					chart.PerformZoomIn(endP);
				}
			} else if (mouseArgs.Modifiers == System.Windows.Input.ModifierKeys.Alt) {
				if (chart.CanZoom(endP)) {
					chart.PerformZoomOut(endP);
				}
			}
			diagramControlWithRenderLayer.InvalidateRenderLayer();
			mouseUp(diagram, mouseArgs);
			return Escape(mouseArgs);
		}

		/// <summary>
		/// The start position and button both come from the press arguments.
		/// </summary>
		public static InputState Create(IDiagramControl diagram, Func<System.Windows.Point, IMouseArgs, DiagramCursor> getCursor, IMouseButtonArgs mouseButtonArgs, MouseUpHandler mouseUp, StartNativeDragHandler startNativeDrag, StartDragHandler startDrag, XRChartDiagramItem chartDiagramItem) {
			return new ChartMousePressedActiveInputState(diagram, getCursor, mouseButtonArgs, mouseButtonArgs.Position, mouseButtonArgs.ChangedButton, mouseUp, startNativeDrag, startDrag, chartDiagramItem);
		}
	}
}
