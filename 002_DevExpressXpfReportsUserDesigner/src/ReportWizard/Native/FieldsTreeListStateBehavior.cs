/*
 * Keeps a tree list of master-detail field models in step with its view model. When the attached
 * TreeListView reports a node change, an added collection node is selected and fully expanded, and
 * a removal triggers a row refresh. Every change is also reported through FieldChangedCommand. The
 * selection and the refresh are queued on the dispatcher, so they run after the tree has finished
 * handling the change.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Data.TreeList;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Wizards.Presenters;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class FieldsTreeListStateBehavior : Behavior<TreeListView> {
		public static readonly System.Windows.DependencyProperty FieldChangedCommandProperty;
		readonly Locker locker = new Locker();

		static FieldsTreeListStateBehavior() {
			DependencyPropertyRegistrator<FieldsTreeListStateBehavior>.New()
				.Register(d => d.FieldChangedCommand, out FieldChangedCommandProperty, default(ICommand));
		}
		public ICommand FieldChangedCommand {
			get { return (ICommand)GetValue(FieldChangedCommandProperty); }
			set { SetValue(FieldChangedCommandProperty, value); }
		}
		protected override void OnAttached() {
			base.OnAttached();

			AssociatedObject.NodeChanged += AssociatedObject_NodeChanged;
		}
		void AssociatedObject_NodeChanged(object sender, TreeListNodeChangedEventArgs e) {
			TreeListNode node = e.Node;
			// The cast requires every node's content to be a MasterDetailFieldModel; any other
			// content throws InvalidCastException at this point.
			if(e.ChangeType == NodeChangeType.Add && ((MasterDetailFieldModel)node.Content).IsCollection) {
				Dispatcher.BeginInvoke(new Action(() => {
					AssociatedObject.DataControl.SelectedItem = e.Node.Content;
					e.Node.ExpandAll();
				}));
			}
			if(e.ChangeType == NodeChangeType.Remove) {
				Dispatcher.BeginInvoke(new Action(() => {
					AssociatedObject.UpdateRows();
				}));
			}
			// The locker stops the command from running again if executing it causes another node
			// change while it is still running.
			locker.DoLockedActionIfNotLocked(() => {
				FieldChangedCommand.Execute(null);
			});
		}
	}
}
