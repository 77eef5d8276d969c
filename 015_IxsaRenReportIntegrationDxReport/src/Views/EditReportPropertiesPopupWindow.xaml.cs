/*
 * Edits a Report object supplied by the caller, writing each change straight into it:
 * Window_Loaded copies the report's id, name, description and web flag into the controls, and the
 * TextChanged and Checked handlers copy user edits back. OK and Cancel only set DialogResult and
 * close, so edits already written to the report are not undone by Cancel. The inheritance button
 * can turn the report into a base report that is its own origin.
 */
using IxsaRen.ReportIntegration.DxReporting.Models;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ReportIntegration.DxReporting.Views
{
    /// <summary>
    /// Interaction logic for EditReportPropertiesPopupWindow.xaml
    /// </summary>
    [DexAssembly.ShowHelp]
    public partial class EditReportPropertiesPopupWindow : Window
    {
        /// <summary>
        /// The caller's instance, edited in place; the Report property returns this same object.
        /// </summary>
        private Report report;

        public EditReportPropertiesPopupWindow(Report report)
        {
            InitializeComponent();
            this.report = report;
        }

        public Report Report
        {
            get { return report; }
        }

        public WebEnabled IsWebEnabled
        {
            get { return report.IsWebEnabled; }
            set { report.IsWebEnabled = value; }
        }

        private void btnManageInheritance_Click(object sender, RoutedEventArgs e)
        {
            string message = "A report created from an existing report document is considered a 'modified' report. Linking a modified report with its parent document is useful should any errors in the report be discovered. Would you like to continue unlinking this report from its originating document? (Yes to confirm)";
            string caption = "Unlink Parent Report? (Yes to confirm)";

            // Only a Yes answer changes the report; any other result leaves it untouched.
            MessageBoxResult option = MessageBox.Show(this, message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Cancel);
            if (option == MessageBoxResult.Yes)
            {
                // Making OrigId equal to Id marks the report as its own origin, the same shape
                // IsBaseOrModified gives a newly imported base report.
                report.OrigId = report.Id;
                report.ReportType = ReportType.Base;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting these Text values raises the TextChanged handlers, which write the same
            // values back to the report.
            displayUniqueId.Text = report.Id;
            txtReportName.Text = report.ReportName;
            txtReportDescription.Text = report.ReportDescription;
            ToggleRadioWebEnabledButtons(report.IsWebEnabled);
        }

        /// <summary>
        /// Any WebEnabled value other than True or False leaves both buttons as they are.
        /// </summary>
        void ToggleRadioWebEnabledButtons(WebEnabled value)
        {
            switch (value)
            {
                case WebEnabled.True:
                    // Checking a button raises its Checked handler, which calls back here; the
                    // second pass sets nothing new, so no further events fire.
                    btnWebEnabledIsTrue.IsChecked = true;
                    btnWebEnabledIsFalse.IsChecked = false;
                    break;
                case WebEnabled.False:
                    btnWebEnabledIsTrue.IsChecked = false;
                    btnWebEnabledIsFalse.IsChecked = true;
                    break;
            }
        }

        private void btnWebEnabledIsTrue_Checked(object sender, RoutedEventArgs e)
        {
            report.IsWebEnabled = WebEnabled.True;
            ToggleRadioWebEnabledButtons(report.IsWebEnabled);
        }

        private void btnWebEnabledIsFalse_Checked(object sender, RoutedEventArgs e)
        {
            report.IsWebEnabled = WebEnabled.False;
            ToggleRadioWebEnabledButtons(report.IsWebEnabled);
        }

        private void txtReportName_TextChanged(object sender, TextChangedEventArgs e)
        {
            report.ReportName = txtReportName.Text;
        }

        private void txtReportDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            report.ReportDescription = txtReportDescription.Text;
        }
    }
}
