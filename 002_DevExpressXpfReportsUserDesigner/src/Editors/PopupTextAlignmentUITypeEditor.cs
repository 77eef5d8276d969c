/*
 * Lets a user pick a text alignment in a popup and writes it to EditValue. The
 * SetTextAlignmentCommand calls SetTextAlignment, which stores the chosen value and then looks up
 * the enclosing PopupBaseEdit to focus it and close its popup. AllowJustify is a bool defaulting
 * to true that this class itself never reads.
 */
#pragma warning disable 1591
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using System.Linq.Expressions;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.XtraPrinting;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class PopupTextAlignmentUITypeEditor : Control {
		public static readonly DependencyProperty EditValueProperty;
		public static readonly DependencyProperty AllowJustifyProperty;
		private readonly ICommand<TextAlignment> setTextAlignmentCommand;
		static PopupTextAlignmentUITypeEditor() {
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<PopupTextAlignmentUITypeEditor>.New()
				.Register(d => d.EditValue, out EditValueProperty, default(TextAlignment), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
				.Register(d => d.AllowJustify, out AllowJustifyProperty, true);
			dependencyPropertyRegistrator.OverrideDefaultStyleKey();
		}
		public PopupTextAlignmentUITypeEditor() {
			setTextAlignmentCommand = DelegateCommandFactory.Create<TextAlignment>(SetTextAlignment);
		}
		public ICommand<TextAlignment> SetTextAlignmentCommand { get { return setTextAlignmentCommand; } }
		void SetTextAlignment(TextAlignment textAlignment) {
			// SetCurrentValue changes the value without replacing any binding on EditValue, so the
			// two-way binding keeps carrying the choice out.
			SetCurrentValue(EditValueProperty, textAlignment);
			AfterSetValue();
		}
		internal virtual void AfterSetValue() {
			// Walks layout or visual ancestors to the first one whose owner edit is a
			// PopupBaseEdit, then maps it to that edit; if no such ancestor exists the result is
			// null and nothing is closed.
			var popup = LayoutHelper.FindLayoutOrVisualParentObject(this, x => BaseEdit.GetOwnerEdit(x) is PopupBaseEdit).With<DependencyObject, PopupBaseEdit>(x => BaseEdit.GetOwnerEdit(x) as PopupBaseEdit);
			if (popup != null) {
				// The owning edit takes focus before its popup is closed.
				popup.Focus();
				popup.ClosePopup();
			}
		}
		#region Dependency properties
		public TextAlignment EditValue {
			get { return (TextAlignment)GetValue(EditValueProperty); }
			set { SetValue(EditValueProperty, value); }
		}
		public bool AllowJustify {
			get { return (bool)GetValue(AllowJustifyProperty); }
			set { SetValue(AllowJustifyProperty, value); }
		}
		#endregion
	}
}
