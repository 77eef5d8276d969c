/*
 * Sets the popup tree list's PopupSelectionValidator once, when the behavior attaches, from the
 * SelectedItem value at that time. SelectedItem has no change callback, so later changes do not
 * replace the validator.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using DevExpress.Xpf.Editors;
using System.Linq.Expressions;
	using System.Windows;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Editors;
	using DevExpress.Mvvm.UI.Interactivity;
	using DevExpress.Mvvm.UI.Native;

	public class SetDataMemberSelectionValidatorContextMenuBehavior : Behavior<PopupTreeListEdit> {
		public static readonly DependencyProperty SelectedItemProperty;

		static SetDataMemberSelectionValidatorContextMenuBehavior() {
			DependencyPropertyRegistrator<SetDataMemberSelectionValidatorContextMenuBehavior>.New()
				.Register(
					d => d.SelectedItem, out SelectedItemProperty, null
				);
		}

		protected override void OnAttached() {
			base.OnAttached();
			// SelectedItem must already be set when the behavior attaches, otherwise the validator
			// is built from null.
			AssociatedObject.PopupSelectionValidator = new DataMemberPopupSelectionValidator(SelectedItem);
		}

		public IMultiModel SelectedItem {
			get { return (IMultiModel)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
	}
}
