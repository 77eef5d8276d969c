/*
 * Publishes the tree-list selection as SelectedDataMember, but only for top-level nodes. When the
 * grid's selected item changes to a MasterDetailFieldModel at level 0, that item is written to the
 * bindable property, which defaults to null. Selecting a nested node or a non-field item leaves
 * the previous value in place.
 */
using System.Windows;
using System.Windows.Markup;
using DevExpress.Data.TreeList;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.XtraReports.Wizards.Presenters;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class ReportTemplateDataMemberChooser : Behavior<TreeListView> {
		public static readonly DependencyProperty SelectedDataMemberProperty;

		public MasterDetailFieldModel SelectedDataMember {
			get { return (MasterDetailFieldModel)GetValue(ReportTemplateDataMemberChooser.SelectedDataMemberProperty); }
			set { SetValue(ReportTemplateDataMemberChooser.SelectedDataMemberProperty, value); }
		}

		static ReportTemplateDataMemberChooser() {
			DependencyPropertyRegistrator<ReportTemplateDataMemberChooser>.New()
				.Register(d => d.SelectedDataMember, out SelectedDataMemberProperty, default(MasterDetailFieldModel), default(FrameworkPropertyMetadataOptions?));
		}

		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.DataControl.SelectedItemChanged += DataControl_SelectedItemChanged;
		}
		void DataControl_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e) {
			MasterDetailFieldModel item = e.NewItem as MasterDetailFieldModel;
			if(item != null) {
				// The node is found by the selected object; level 0 marks a root node, so child
				// fields never become the data member.
				TreeListNode node = AssociatedObject.GetNodeByContent(e.NewItem);
				if(node.Level == 0)
					SelectedDataMember = item;
			}
		}
	}
}
