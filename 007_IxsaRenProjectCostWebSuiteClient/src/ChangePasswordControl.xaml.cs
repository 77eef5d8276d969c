/*
 * Change-password view: builds its view model from the user id, current password and password
 * requirements, and hides the current-password row when a password is already known. Enter with no
 * modifiers runs LoginCommand; on load the view switches to the error view if no view model
 * exists, or otherwise focuses the first visible password field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Browser;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
	public partial class ChangePasswordControl : UserControl
	{
		private ChangePasswordViewModel changePasswordViewModel;

		public ChangePasswordControl(string userId, string currentPassword, PasswordRequirements passwordRequirements)
		{
			InitializeComponent();
			if (!App.IsInDesignMode)
			{
				// An empty user id leaves the view model null; the Loaded handler then switches to
				// the error view.
				if (!string.IsNullOrEmpty(userId))
				{
					changePasswordViewModel = new ChangePasswordViewModel(userId, currentPassword, passwordRequirements);
					this.DataContext = changePasswordViewModel;
				}

				if (!string.IsNullOrWhiteSpace(currentPassword))
				{
					// A known current password collapses its row to zero height, which Loaded
					// reads to decide where to put focus.
					this.currentPasswordRow.Height = new GridLength(0);
				}

				layoutRoot.KeyUp += new KeyEventHandler(LayoutRoot_KeyUp);
				layoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
				HtmlPage.Plugin.Focus();
			}
		}

		private void LayoutRoot_KeyUp(object sender, KeyEventArgs e)
		{
			// CanExecute is refreshed on every key release so the command's enabled state follows
			// what has been typed.
			changePasswordViewModel.LoginCommand.OnCanExecuteChanged();
			if (e.Key == Key.Enter && Keyboard.Modifiers == ModifierKeys.None)
			{
				changePasswordViewModel.LoginCommand.Execute();
			}
		}

		private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
		{
			if (changePasswordViewModel == null)
			{
				App.Current.ChangeViewToError("Missing Properties:  This page cannot be opened directly");
				return;
			}
			// A visible current-password row takes focus first; otherwise focus goes to the
			// new-password field.
			if (this.currentPasswordRow.Height.Value > 0)
			{
				this.currentPasswordField.Focus();
				return;
			}
			this.newPasswordField.Focus();
		}
	}
}
