/*
 * Button that records the control focused when the mouse is pressed on it. On click, a
 * DelegateCommand<Control> with no parameter gets that control, and the button's own Click event
 * carries it in Button2ClickEventArgs; the value is then cleared. Clicks from the keyboard never
 * pass through the mouse handler, so they report the value left from earlier, which is null after
 * a completed click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
	public class Button2 : Button
	{
		/// <summary>
		/// The change callback does nothing; the property is only a store.
		/// </summary>
		public static readonly DependencyProperty PreviousFocusedControlProperty = DependencyProperty.Register("PreviousFocusedControl", typeof(Control), typeof(Button2), new PropertyMetadata(OnFocusedControlProperty_Changed));

		/// <summary>
		/// Declared with new, so it hides Button.Click; handlers attached through a Button
		/// reference do not receive it.
		/// </summary>
		public event EventHandler<Button2ClickEventArgs> Click;

		public Control PreviousFocusedControl
		{
			get
			{
				return (Control)this.GetValue(PreviousFocusedControlProperty);
			}
			set
			{
				this.SetValue(PreviousFocusedControlProperty, value);
			}
		}

		protected override void OnClick()
		{
			// With no parameter set, a DelegateCommand<Control> gets the previously focused
			// control; the value applies to this click only.
			bool parameterAssigned = false;
			if (this.Command is DelegateCommand<Control>)
			{
				if (this.CommandParameter == null)
				{
					this.CommandParameter = PreviousFocusedControl;
					parameterAssigned = true;
				}
			}

			base.OnClick();
			if (parameterAssigned)
			{
				this.CommandParameter = null;
			}
			Click?.Invoke(this, new Button2ClickEventArgs(PreviousFocusedControl));
			PreviousFocusedControl = null;
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			// Captured before the base handler runs, so it records the previously focused control
			// rather than the button.
			PreviousFocusedControl = FocusManager.GetFocusedElement() as Control;
			base.OnMouseLeftButtonDown(e);
		}

		private static void OnFocusedControlProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}
	}
}
