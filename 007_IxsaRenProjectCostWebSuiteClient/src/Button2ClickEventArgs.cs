/*
 * Carries the control that had focus before a Button2 was pressed.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
	public class Button2ClickEventArgs : RoutedEventArgs
	{
		public Button2ClickEventArgs(Control previousFocusedControl)
		{
			PreviousFocusedControl = previousFocusedControl;
		}

		public Control PreviousFocusedControl
		{
			get;
			private set;
		}
	}
}
