using IxsaRen.ProjectCost.WebSuite.Client.ChildWindows;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public partial class LoginControl : UserControl
    {
        private LoginViewModel loginViewModel;

        public LoginControl()
        {
            this.InitializeComponent();

            if (!App.IsInDesignMode)
            {
                this.layoutRoot.KeyUp += this.LayoutRoot_KeyUp;
                this.layoutRoot.Loaded += this.LayoutRoot_Loaded;

                // Set the view model to this view.
                this.loginViewModel = new LoginViewModel();
                this.DataContext = this.loginViewModel;

#if DEBUG
                this.SetupDebug();
#endif

                // Set keyboard focus on the main HTML plugin for better keyboard event handling.
                HtmlPage.Plugin.Focus();
            }
        }

        #region "Event Handler Region"

        /// <summary>
        /// Handles the KeyUp event on the LayoutRoot Grid control to execute the LoginCommand when the Enter key is pressed.
        /// </summary>
        /// <param name="sender">Required by pattern.</param>
        /// <param name="e">Required by pattern.</param>
        private void LayoutRoot_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && Keyboard.Modifiers == ModifierKeys.None)
            {
                this.loginButton.Focus();
                Action login = new Action(() => { this.loginViewModel.LoginCommand.Execute(); });
                Deployment.Current.Dispatcher.BeginInvoke(login);
            }
        }

        /// <summary>
        /// Handles the Loaded event on the LayoutRoot Grid control to set keyboard focus to the User ID text box.
        /// </summary>
        /// <param name="sender">Required by pattern.</param>
        /// <param name="e">Required by pattern.</param>
        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Set keyboard focus to the User Id field.
            this.userIdTextBox.Focus();
        }

        #endregion

        #region Private Method Region

        /// <summary>
        /// Debug code for testing.
        /// </summary>
        [Conditional("DEBUG")]
        private void SetupDebug()
        {
            Button button = new Button();
            button.Click += (s, e) => { GC.Collect(); };
            button.Content = "GC";
            button.Height = 24;
            button.Margin = new Thickness(5, 0, 5, 0);
            button.Width = 30;
            this.debugGrid.Children.Add(button);
        }

        #endregion
    }
}
