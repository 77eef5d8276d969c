/*
 * Keeps ActualValue, a printing TextAlignment, in step with the item chosen in a bar item
 * selector. Subclasses turn the selection into a value through GetNewValue, and the base class
 * writes it with SetCurrentValue so bindings stay in place. The horizontal selector passes the
 * vertical part of the current ActualValue together with the chosen System.Windows.TextAlignment
 * to DrawingConverter.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Linq.Expressions;
	using System.Windows;
	using DevExpress.Xpf.Bars;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.XtraPrinting;
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Printing.Native;
	using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

	abstract class TextAlignmentBarItemSelector : BarItemSelector {
		public static DependencyProperty ActualValueProperty;

		public TextAlignment ActualValue {
			get { return (TextAlignment)GetValue(ActualValueProperty); }
			set { SetValue(ActualValueProperty, value); }
		}

		static TextAlignmentBarItemSelector() {
			DependencyPropertyRegistrator<TextAlignmentBarItemSelector>.New()
				.Register(d => d.ActualValue, out ActualValueProperty, TextAlignment.TopLeft);
		}

		protected override void OnSelectedItemChanged(object oldValue) {
			base.OnSelectedItemChanged(oldValue);
			// The first selection, with no previous item, doesn't overwrite ActualValue.
			if(oldValue == null)
				return;
			// The locker keeps this update from running again if setting ActualValue causes
			// another selection change.
			locker.DoLockedActionIfNotLocked(() => {
				TextAlignment? newValue = GetNewValue();
				if(newValue.HasValue) {
					TextAlignment? oldValueCore = newValue;
					TextAlignment actualValue = ActualValue;
					// oldValueCore is just newValue, and HasValue is already true here, so this
					// sets ActualValue only when the new value differs.
					if(oldValueCore.GetValueOrDefault() != actualValue || !oldValueCore.HasValue)
						SetCurrentValue(ActualValueProperty, newValue);
				}
			});
		}

		readonly Locker locker = new Locker();

		protected abstract TextAlignment? GetNewValue();
	}

	class HorizontalTextAlignmentBarItemSelector : TextAlignmentBarItemSelector {
		readonly System.Windows.TextAlignment[] source = {
			System.Windows.TextAlignment.Left, System.Windows.TextAlignment.Center, System.Windows.TextAlignment.Right, System.Windows.TextAlignment.Justify
		};
		readonly System.Windows.TextAlignment[] simpleSource = {
			System.Windows.TextAlignment.Left, System.Windows.TextAlignment.Center, System.Windows.TextAlignment.Right, System.Windows.TextAlignment.Justify
		};
		public bool AllowJustify { get; set; }

		protected override TextAlignment? GetNewValue() {
			if(SelectedItem == null)
				return null;
			VerticalAlignment verticalAlignment = DrawingConverter.GetVerticalAlignment(ActualValue);
			// SelectedItem must be a System.Windows.TextAlignment, since the cast throws for any
			// other type.
			return DrawingConverter.ToXtraPrintingTextAlignment((System.Windows.TextAlignment) SelectedItem, verticalAlignment);
		}
	}
}
