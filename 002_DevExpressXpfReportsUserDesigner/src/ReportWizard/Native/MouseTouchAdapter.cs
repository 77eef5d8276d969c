/*
 * Gives controls one callback for a pointer release from either mouse or touch, and a swipe
 * callback built on WPF manipulation events. Positions are reported relative to a chosen element,
 * and the Handled flag set by the handler is copied back to the routed event.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	class MouseTouchAdapterArguments {
		public bool Handled { get; set; }
		public Point Position { get; set; }
	}
	class MouseTouchAdapter {
		public static void SubscribeToPointerUp(FrameworkElement elem, FrameworkElement relativeTo, Action<MouseTouchAdapterArguments> handler) {
			elem.IsManipulationEnabled = true;
			elem.PreviewMouseUp += (sender, args) => {
				// Only left-button releases reach the handler.
				if(args.ChangedButton != MouseButton.Left)
					return;
				var eventArgs = new MouseTouchAdapterArguments { Position = args.GetPosition(relativeTo) };
				handler(eventArgs);
				args.Handled = eventArgs.Handled;
			};
			elem.TouchUp += (sender, args) => {
				var eventArgs = new MouseTouchAdapterArguments { Position = args.GetTouchPoint(relativeTo).Position };
				handler(eventArgs);
				args.Handled = eventArgs.Handled;
			};
		}
		public static void SubscribeToSwipe(FrameworkElement elem, FrameworkElement relative, Action<Point> begin, Action<Point> update, Action<Point> end) {
			// Shared by the three handlers of one subscription; it sums the delta translations
			// passed to update and is reset when the gesture completes.
			Point cumulativeDelta = new Point();
			elem.IsManipulationEnabled = true;
			elem.ManipulationStarted += (sender, args) => {
				args.Handled = true;
				begin(args.ManipulationOrigin);
			};
			elem.ManipulationDelta += (sender, args) => {
				Vector translation = args.DeltaManipulation.Translation;
				cumulativeDelta.X += translation.X;
				cumulativeDelta.Y += translation.Y;
				update(cumulativeDelta);
			};
			elem.ManipulationCompleted += (sender, args) => {
				Vector translation = args.TotalManipulation.Translation;
				// A total horizontal move under 10, including any leftward move, cancels the
				// manipulation, yet end is still called with the total translation.
				if(translation.X < 10.0) {
					args.Cancel();
				}
				end(new Point(translation.X, translation.Y));
				cumulativeDelta = new Point();
			};
		}
	}
}
