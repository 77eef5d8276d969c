/*
 * Shows a modal window over an owner, and binds it to the setup view model carried by the event
 * arguments. The constructor is private, so ShowDialog is the only way to open it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using IxsaRen.Reporting.WebSuite.Setup.Models;

namespace IxsaRen.Reporting.WebSuite.Setup
{
    /// <summary>
    /// Interaction logic for AdvancedWindow.xaml: the setup view model's trace, lockout and SQL timeout settings.
    /// </summary>
    internal partial class AdvancedWindow : Window
    {
        private AdvancedWindow(OpenAdvancedWindowEventArgs args)
        {
            this.InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // Outside the designer, the view model is attached once the window has loaded. A
                // failure there is shown in a message box titled AdvancedWindow.Loaded instead of
                // being thrown.
                this.Loaded += (s, e) =>
                {
                    try
                    {
                        this.DataContext = args.SetupViewModel;
                    }
                    catch (Exception ex)
                    {
                        _ = MessageBox.Show(this, ex.Message, nameof(AdvancedWindow) + "." + nameof(this.Loaded));
                    }
                };
            }
        }

        public static bool? ShowDialog(Window owner, OpenAdvancedWindowEventArgs args)
        {
            return new AdvancedWindow(args) { Owner = owner }.ShowDialog();
        }
    }
}
