/*
 * Passes check-box changes in a query tree list back to the query models. On a check-state change,
 * the node is expanded, its checkbox is reset to the model's CheckState, and QueryChangedCommand
 * receives the query.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.XtraReports.Wizards.Presenters;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Data.TreeList;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class QueriesTreeListSyncStateBehavior : Behavior<TreeListView> {
		public static readonly System.Windows.DependencyProperty QueryChangedCommandProperty;
		readonly Locker locker = new Locker();
		static QueriesTreeListSyncStateBehavior() {
			DependencyPropertyRegistrator<QueriesTreeListSyncStateBehavior>.New()
				.Register(d => d.QueryChangedCommand, out QueryChangedCommandProperty, default(ICommand));
		}

		public ICommand QueryChangedCommand {
			get { return (ICommand)GetValue(QueryChangedCommandProperty); }
			set { SetValue(QueryChangedCommandProperty, value); }
		}

		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.NodeCheckStateChanged += OnCheckStateChanged;
		}

		protected override void OnDetaching() {
			AssociatedObject.NodeCheckStateChanged -= OnCheckStateChanged;
			base.OnDetaching();
		}

		void OnCheckStateChanged(object sender, TreeListNodeEventArgs e) {
			// Setting IsChecked below can raise the check-state event again; the locker keeps such
			// a nested call from running this block a second time.
			locker.DoLockedActionIfNotLocked(() => {
				// The node is expanded before the type check, so rows that are not query models
				// are expanded too.
				e.Node.IsExpanded = true;
				var query = e.Row as MasterDetailQueryModel;
				if(query == null)
					return;
				e.Node.IsChecked = query.CheckState;
				QueryChangedCommand.Execute(query);
			});
		}
	}
}
