/*
 * A WPF dialog that lets the user choose a folder by typing or browsing, checks each entry with a
 * validation delegate supplied by the caller, and passes the accepted path to a continuation
 * delegate. SetValidateAndContinue must be called before the user interacts. Until then, no
 * validation runs and OK stays disabled. Closing the window drops both delegates.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Forms = System.Windows.Forms.DialogResult;

namespace IxsaRen.Reporting.WebSuite.Setup
{
    /// <summary>
    /// Interaction logic for LocateWorkingFolderWindow.xaml
    /// </summary>
    internal partial class LocateWorkingFolderWindow : Window
    {
        /// <summary>
        /// The validator returns true for an acceptable path; on false, its message is shown in
        /// messageTextBlock.
        /// </summary>
        public delegate bool ValidateLocationDelegate(String path, out String message);
        private ValidateLocationDelegate validateLocationField;
        private Action<String> continueActionField;
        public LocateWorkingFolderWindow()
        {
            this.InitializeComponent();
            this.Closing += LocateWorkingFolderWindow_Closing;
            // OK starts disabled and only ValidateLocation enables it, after a successful check.
            this.OKButton.IsEnabled = false;
        }

        public void SetValidateAndContinue(ValidateLocationDelegate validateLocation, Action<String> continueAction)
        {
            this.validateLocationField = validateLocation;
            this.continueActionField = continueAction;
        }

        private void LocateWorkingFolderWindow_Closing(object sender, CancelEventArgs e)
        {
            // Clearing both fields releases the window's references to the caller's delegates once
            // it closes.
            this.validateLocationField = null;
            this.continueActionField = null;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void FindFolderButton_Click(object sender, RoutedEventArgs e)
        {
            using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.RootFolder = Environment.SpecialFolder.MyComputer;
                // Opens the browser at whatever path is currently typed.
                dlg.SelectedPath = this.PathNameTextBox.Text;
                dlg.ShowNewFolderButton = false;
                if (dlg.ShowDialog() == Forms.OK)
                {
                    this.PathNameTextBox.Text = dlg.SelectedPath;
                    this.ValidateLocation();
                }
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            String message = String.Empty;
            this.messageTextBlock.Text = String.Empty;
            // The path is checked again before continuing. The continuation runs before
            // DialogResult is set, which closes a window shown with ShowDialog.
            if (this.validateLocationField != null && this.continueActionField != null && this.validateLocationField(this.PathNameTextBox.Text, out message))
            {
                this.continueActionField(this.PathNameTextBox.Text);
                this.DialogResult = true;
            }
            else
                this.messageTextBlock.Text = message;
        }
        /// <summary>
        /// Runs on every key release, so OK's state follows the current text.
        /// </summary>
        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            this.ValidateLocation();
        }

        private void ValidateLocation()
        {
            var message = String.Empty;
            // Resetting OK and the message first means a result from earlier text never outlives
            // an edit.
            this.OKButton.IsEnabled = false;
            this.messageTextBlock.Text = String.Empty;
            if (this.validateLocationField != null)
            {
                if (this.validateLocationField(this.PathNameTextBox.Text, out message))
                {
                    this.OKButton.IsEnabled = true;
                }
                else
                    this.messageTextBlock.Text = message;
            }
        }
    }
}
