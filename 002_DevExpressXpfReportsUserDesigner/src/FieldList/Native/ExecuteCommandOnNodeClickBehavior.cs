/*
 * Attached behavior that runs a command on a left mouse press over its element. It runs
 * SingleClickCommand when the click count is one and DoubleClickCommand when it is two, passing
 * Parameter to each.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public class ExecuteCommandOnNodeClickBehavior : Behavior<FrameworkElement> {
		public static readonly DependencyProperty ParameterProperty;
		public static readonly DependencyProperty DoubleClickCommandProperty;
		public static readonly DependencyProperty SingleClickCommandProperty;

		static ExecuteCommandOnNodeClickBehavior() {
			DependencyPropertyRegistrator<ExecuteCommandOnNodeClickBehavior>.New()
				.Register(x => x.Parameter, out ParameterProperty, null)
				.Register(x => x.DoubleClickCommand, out DoubleClickCommandProperty, null)
				.Register(x => x.SingleClickCommand, out SingleClickCommandProperty, null);
		}

		public ICommand DoubleClickCommand {
			get { return (ICommand)GetValue(DoubleClickCommandProperty); }
			set { SetValue(DoubleClickCommandProperty, value); }
		}

		public ICommand SingleClickCommand {
			get { return (ICommand)GetValue(SingleClickCommandProperty); }
			set { SetValue(SingleClickCommandProperty, value); }
		}
		public object Parameter {
			get { return GetValue(ParameterProperty); }
			set { SetValue(ParameterProperty, value); }
		}
		protected override void OnAttached() {
			base.OnAttached();
			// Subscribes only if Parameter is set at attach time; setting it later does not start
			// click handling.
			if (Parameter == null) return;
			AssociatedObject.MouseLeftButtonDown += NodeLeftButtonDown;
		}
		protected override void OnDetaching() {
			base.OnDetaching();
			AssociatedObject.MouseLeftButtonDown -= NodeLeftButtonDown;
		}
		void NodeLeftButtonDown(object sender, MouseButtonEventArgs e) {
			// A double click raises this event twice, with ClickCount 1 and then 2, so it runs
			// both commands in turn. Counts above two run neither, and a null command is skipped
			// by Do.
			if(e.ClickCount == 1) {
				SingleClickCommand.Do(x => x.Execute(Parameter));
			}
			else if(e.ClickCount == 2) {
				DoubleClickCommand.Do(x => x.Execute(Parameter));
			}
		}
	}
}
