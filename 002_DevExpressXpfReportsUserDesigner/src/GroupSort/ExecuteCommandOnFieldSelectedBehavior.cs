/*
 * Runs a command when a leaf field is picked in a popup field list, then closes the popup. When
 * SelectedItem changes to a node that is neither a data source node nor has children, the node's
 * BindingData goes to Command if Command accepts it. The selection is then cleared, so the next
 * pick starts fresh.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort {
	public class ExecuteCommandOnFieldSelectedBehavior : Behavior<PopupControlContainer>  {
		public static readonly DependencyProperty SelectedItemProperty, CommandProperty;
		static ExecuteCommandOnFieldSelectedBehavior() {
			DependencyPropertyRegistrator<ExecuteCommandOnFieldSelectedBehavior>.New()
				.Register(owner => owner.SelectedItem, out SelectedItemProperty, null, d => d.OnSelectedItemChanged())
				.Register(owner => owner.Command, out CommandProperty, null);
		}
		public FieldListNodeBase SelectedItem {
			get { return (FieldListNodeBase)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		public ICommand Command {
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}
		void OnSelectedItemChanged() {
			if(SelectedItem == null) return;
			// Only leaf fields that are not data source nodes trigger the command; picking any
			// other node leaves the popup open and the selection unchanged.
			if(!SelectedItem.IsDataSourceNode && !SelectedItem.Children.Any()) {
				if(Command.CanExecute(SelectedItem.BindingData))
					Command.Execute(SelectedItem.BindingData);
				// The reset to null is queued rather than done inside this change callback. When
				// it runs, this handler re-enters and stops at the null check, and picking the
				// same field again later still counts as a change.
				Dispatcher.BeginInvoke((System.Action)(() => SelectedItem = null));
				AssociatedObject.ClosePopup();
			}
		}
	}
}
