/*
 * Edits a TextAlignment as separate horizontal and vertical parts. When EditValue changes,
 * DrawingConverter splits it into the read-only HorizontalTextAlignment and VerticalTextAlignment
 * properties. The two commands each set one part and then combine both parts back into EditValue.
 * The locker stops that write from being split again by the change callback it triggers.
 */
#pragma warning disable 1591
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing.Native;
using System.Linq.Expressions;
using DevExpress.Xpf.Core;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class TextAlignmentUITypeEditor : Control {
		static TextAlignmentUITypeEditor() {
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<TextAlignmentUITypeEditor>.New()
				.Register(d => d.EditValue, out EditValueProperty, default(TextAlignment), d => d.OnEditValueChanged(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
				.RegisterReadOnly(d => d.HorizontalTextAlignment, out HorizontalTextAlignmentPropertyKey, out HorizontalTextAlignmentProperty, HorizontalAlignment.Left)
				.RegisterReadOnly(d => d.VerticalTextAlignment, out VerticalTextAlignmentPropertyKey, out VerticalTextAlignmentProperty, VerticalAlignment.Top)
				.Register(d => d.AllowJustify, out AllowJustifyProperty, true);
			dependencyPropertyRegistrator.OverrideDefaultStyleKey();
		}
		/// <summary>
		/// Held only while SetTextAlignment writes EditValue, marking the change as coming from
		/// this control.
		/// </summary>
		private readonly Locker locker = new Locker();
		public TextAlignmentUITypeEditor() {
			SetVerticalAlignmentCommand = DelegateCommandFactory.Create<VerticalAlignment>(SetVerticalAlignment);
			SetHorizontalAlignmentCommand = DelegateCommandFactory.Create<HorizontalAlignment>(SetHorizontalAlignment);
		}
		void SetVerticalAlignment(VerticalAlignment alignment) {
			VerticalTextAlignment = alignment;
			SetTextAlignment();
		}
		void SetHorizontalAlignment(HorizontalAlignment alignment) {
			HorizontalTextAlignment = alignment;
			SetTextAlignment();
		}
		void OnEditValueChanged() {
			// An EditValue equal to the enum's default leaves both split parts as they are.
			if (EditValue == default(TextAlignment))
				return;
			// Skipped while SetTextAlignment holds the lock, so the part the user just chose is
			// not overwritten by converting the combined value back.
			locker.DoIfNotLocked(() => {
				HorizontalTextAlignment = DrawingConverter.GetHorizontalAlignment(EditValue);
				VerticalTextAlignment = DrawingConverter.GetVerticalAlignment(EditValue);
			});
		}
		void SetTextAlignment() {
			locker.DoLockedAction(() => {
				// Combines the current value of both parts, so setting one part keeps the other as
				// it was.
				var textAlignment = DrawingConverter.ToXtraPrintingTextAlignment(HorizontalTextAlignment, VerticalTextAlignment);
				SetCurrentValue(EditValueProperty, textAlignment);
			});
		}

		#region Dependency properties
		public static readonly DependencyProperty EditValueProperty;
		public static readonly DependencyProperty HorizontalTextAlignmentProperty;
		static readonly DependencyPropertyKey HorizontalTextAlignmentPropertyKey;
		public static readonly DependencyProperty VerticalTextAlignmentProperty;
		static readonly DependencyPropertyKey VerticalTextAlignmentPropertyKey;
		public static readonly DependencyProperty AllowJustifyProperty;

		public ICommand<VerticalAlignment> SetVerticalAlignmentCommand { get; private set; }
		public ICommand<HorizontalAlignment> SetHorizontalAlignmentCommand { get; private set; }

		public TextAlignment EditValue {
			get { return (TextAlignment)GetValue(EditValueProperty); }
			set { SetValue(EditValueProperty, value); }
		}
		public HorizontalAlignment HorizontalTextAlignment {
			get { return (HorizontalAlignment)GetValue(HorizontalTextAlignmentProperty); }
			// Written through the key, so only this class can change the part while bindings can
			// still read it.
			private set { SetValue(HorizontalTextAlignmentPropertyKey, value); }
		}
		public VerticalAlignment VerticalTextAlignment {
			get { return (VerticalAlignment)GetValue(VerticalTextAlignmentProperty); }
			private set { SetValue(VerticalTextAlignmentPropertyKey, value); }
		}
		public bool AllowJustify {
			get { return (bool)GetValue(AllowJustifyProperty); }
			set { SetValue(AllowJustifyProperty, value); }
		}
		#endregion
	}
}
