/*
 * Hosts the log-on form. At runtime it creates a LogOnViewModel as the DataContext, and pressing
 * Enter with no modifier keys runs its LogOnCommand. Design mode skips the view model and the
 * plugin focus.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public partial class LogOnControl : UserControl
    {
        LogOnViewModel logonViewModel;

        public LogOnControl()
        {
            InitializeComponent();

            // Only correct when running
            if (!App.IsInDesignMode)
            {
                logonViewModel = new LogOnViewModel();
                this.DataContext = logonViewModel;

                // Give the plugin keyboard focus
                HtmlPage.Plugin.Focus();
            }
        }

        private void LayoutRoot_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && Keyboard.Modifiers == ModifierKeys.None)
            {
                LogOnButton.Focus(); // Move focus so the bound fields update their values
                // The command is deferred through the dispatcher so that the focus change can
                // first push the typed text into UserId and UserPassword.
                Deployment.Current.Dispatcher.BeginInvoke(new System.Action(() => 
                { 
                    logonViewModel.LogOnCommand.Execute(); 
                }));
            }
        }

        void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            UserIdField.Focus();
        }

        /// <summary>
        /// Calls to this method only take effect in builds that define DEBUG. It adds a button that
        /// forces a garbage collection.
        /// </summary>
        [Conditional("DEBUG")]
        private void SetupDebug()
        {
            var b = new Button();
            b.Click += (s, e) => GC.Collect();
            b.Content = "GC";
            b.Height = 24;
            b.Margin = new Thickness(5D, 0, 5D, 0D);
            b.Width = 30;
            this.DebugGrid.Children.Add(b);
        }
    }
}
