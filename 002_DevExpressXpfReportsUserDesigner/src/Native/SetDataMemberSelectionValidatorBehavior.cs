/*
 * Whenever SelectedItem changes, replaces the edit settings' PopupSelectionValidator with a new
 * DataMemberPopupSelectionValidator built from the new value.
 */
using DevExpress.Xpf.Editors;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SetDataMemberSelectionValidatorBehavior : Behavior<PopupTreeListEditSettings> {
		public static readonly DependencyProperty SelectedItemProperty;

		static SetDataMemberSelectionValidatorBehavior() {
			DependencyPropertyRegistrator<SetDataMemberSelectionValidatorBehavior>.New()
				.Register(
					d => d.SelectedItem, out SelectedItemProperty, null,
					d => d.OnSelectedItemChanged()
				);
		}

		private void OnSelectedItemChanged() {
			// Changes made before attaching are skipped, and attaching itself applies nothing. The
			// validator is set only on a change while the behavior is attached.
			if(AssociatedObject != null)
				AssociatedObject.PopupSelectionValidator = new DataMemberPopupSelectionValidator(SelectedItem);
		}

		public IMultiModel SelectedItem {
			get { return (IMultiModel)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
	}
}
