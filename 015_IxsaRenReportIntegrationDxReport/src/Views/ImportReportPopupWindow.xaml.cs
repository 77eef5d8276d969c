/*
 * Collects a name, description, web flag and .repx file path for a new report, then imports it.
 * All state sits in one Report created in the constructor, which the TextChanged and radio
 * handlers keep filled as the user edits. On OK, three validators run in turn, then LoadRepxFile
 * stores the layout as bytes, and IsBaseOrModified gives the report a new id and decides, by a
 * case-insensitive name match against the supplied collection, whether it is a base report or a
 * modified version. Only then is it passed to ReportRepository.ImportReport. Every close path runs
 * the Closing handler, which resets the manager's active report and the list filter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.IO;
using Microsoft.Win32;
using DevExpress.XtraReports.UI;
using IxsaRen.ReportIntegration.DxReporting.Errors;
using IxsaRen.ReportIntegration.DxReporting.Models;

namespace IxsaRen.ReportIntegration.DxReporting.Views
{
    /// <summary>
    /// Interaction logic for ImportReportPopupWindow.xaml
    /// </summary>
    [DexAssembly.ShowHelp]
    public partial class ImportReportPopupWindow : Window
    {
        /// <summary>
        /// Existing reports, read here only for name matching in IsBaseOrModified; the removal step
        /// works on a copy.
        /// </summary>
        ObservableCollection<Report> reports;
        /// <summary>
        /// The report being built; its Id, OrigId, ReportType and ReportContent are assigned only
        /// during btnOK_Click.
        /// </summary>
        Report report;

        internal ImportReportPopupWindow(ObservableCollection<Report> reports)
        {
            InitializeComponent();
            this.reports = reports;
            this.report = new Report();
            ShowInTaskbar = true;

            // Adding events after Xaml UI has been loaded
            this.Loaded += ImportReportPopupWindow_Loaded;
            // Attached before Loaded fires, so the description assigned in the Loaded handler is
            // copied back into the report.
            txtReportDescription.TextChanged += TxtReportDescription_TextChanged;
            this.Closing += ImportReportPopupWindow_Closing;
        }

        /// <summary>
        /// Shows the defaults of the freshly created Report; any web flag other than False checks
        /// the True button.
        /// </summary>
        private void ImportReportPopupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            txtReportName.Text = report.ReportName;
            txtReportDescription.Text = report.ReportDescription;

            // For this case, the radio button for 'False' should be toggled on.
            if (report.IsWebEnabled == WebEnabled.False)
            {
                btnWebEnabledIsFalse.IsChecked = true;
                btnWebEnabledIsTrue.IsChecked = false;
            }
            else
            {
                btnWebEnabledIsFalse.IsChecked = false;
                btnWebEnabledIsTrue.IsChecked = true;
            }
        }

        public string ReportName
        {
            // Sets only the text box; report.ReportName changes only through
            // txtReportName_TextChanged.
            set { this.txtReportName.Text = value; }
        }

        public string ReportDescription
        {
            // Setting the box raises TxtReportDescription_TextChanged, which copies the value into
            // the report.
            set { this.txtReportDescription.Text = value; }
        }

        /// <summary>
        /// Unlike the button-only toggle in the edit window, this also stores the value in the
        /// report.
        /// </summary>
        void ToggleRadioWebEnabledButtons(WebEnabled value)
        {
            switch (value)
            {
                case WebEnabled.True:
                    report.IsWebEnabled = WebEnabled.True;
                    btnWebEnabledIsTrue.IsChecked = true;
                    btnWebEnabledIsFalse.IsChecked = false;
                    break;
                case WebEnabled.False:
                    report.IsWebEnabled = WebEnabled.False;
                    btnWebEnabledIsTrue.IsChecked = false;
                    btnWebEnabledIsFalse.IsChecked = true;
                    break;
            }
        }

        private void btnWebEnabledIsTrue_Checked(object sender, RoutedEventArgs e)
        {
            ToggleRadioWebEnabledButtons(WebEnabled.True);
        }

        private void btnWebEnabledIsFalse_Checked(object sender, RoutedEventArgs e)
        {
            ToggleRadioWebEnabledButtons(WebEnabled.False);
        }

        /// <summary>
        /// Puts the chosen path into txtReportFile; ValidateRepxFile checks it again at OK time.
        /// </summary>
        private void File_ButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                fileDialog.Filter = "Report defenition file (*.repx)|*.repx";
                fileDialog.Title = "Select Report Defenition File";

                // A null or false result, meaning the dialog was cancelled, leaves the current
                // path in place.
                bool? result = fileDialog.ShowDialog();
                if (result == true)
                {
                    // EndsWith is case-sensitive here, so for example C:\a\Sales.REPX is rejected
                    // and the path box is cleared.
                    string fileName = fileDialog.FileName;
                    // Additional validation to ensure '.repx' extension
                    if (fileName.EndsWith(".repx"))
                    {
                        this.txtReportFile.Text = fileName;
                    }
                    else
                    {
                        MessageBox.Show("Report defenition files must end in '.repx'", "Invalid File Selection");
                        this.txtReportFile.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                MessageBox.Show("Unable to open file in window. See log for details.");
            }
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first failing validator, so each click shows at most
        /// one validation message; an empty name, for example, skips the description and file
        /// checks.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (report != null)
            {
                // Validate report has required user-specified properties completed
                if (ValidateReportName() && ValidateReportDescription() && ValidateRepxFile())
                {
                    // Ready to parse user-selected repx file for import
                    LoadRepxFile();

                    // Determine if report is base or modified compared to Parent report
                    if (report.ReportContent != null && IsBaseOrModified())
                    {
                        // The flag is read from the radio button, not from report; a null
                        // IsChecked counts as False.
                        bool? webEnabled = btnWebEnabledIsTrue.IsChecked;
                        if (webEnabled == true)
                        {
                            report.IsWebEnabled = WebEnabled.True;
                        }
                        else
                        {
                            report.IsWebEnabled = WebEnabled.False;
                        }

                        // A null return from ImportReport is treated as failure.
                        if (JaldeLor.ReportManager.ReportRepository.ImportReport(report) == null)
                        {
                            string failCaption = "Import Error";
                            // An OK-only box returns OK, so the progress update and close follow
                            // once the message is dismissed.
                            if (MessageBox.Show("Report failed to save. See log for details.", failCaption, MessageBoxButton.OK) == MessageBoxResult.OK)
                            {
                                JaldeLor.ReportManager.UpdateProgressOnTaskComplete("Error! Unable to Import Report...");
                                this.DialogResult = false;
                                this.Close();
                            }
                        }
                        else
                        {
                            string caption = "Import Success";
                            if (MessageBox.Show("Success! Report has been imported.", caption, MessageBoxButton.OK) == MessageBoxResult.OK)
                            {
                                JaldeLor.ReportManager.UpdateProgressOnTaskComplete("Success! Imported new report... ");
                                this.DialogResult = true;
                                this.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every close, including Cancel and the No answer in LoadRepxFile; errors are
        /// logged so that closing still goes ahead.
        /// </summary>
        private void ImportReportPopupWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                JaldeLor.ReportManager.ActiveReport = null;

                if (CollectionViewSource.GetDefaultView(JaldeLor.ReportManager.ReportCollectionView) != null)
                {
                    // Clearing the filter on the default view shows the full report list again.
                    CollectionViewSource.GetDefaultView(JaldeLor.ReportManager.ReportCollectionView).Filter = null;
                }

            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only the status text is cleared; DialogResult is not set here, and Close then runs
            // the Closing handler.
            JaldeLor.ReportManager.Status.Message = "";
            this.Close();
        }

        private void txtReportName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Copies each edit of the name box into the report, so validation reads the latest
            // text.
            try
            {
                // Report has been created when propterties are loaded
                report.ReportName = txtReportName.Text;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
        }

        private void TxtReportDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Report has been created when propterties are loaded
                if (report == null)
                {
                    report = new Report();
                }
                report.ReportDescription = txtReportDescription.Text;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
        }

        // Validate user inputs for required fields
        private bool ValidateReportName()
        {
            // Lengths up to 30 pass: a 30-character name is accepted, and 31 characters shows the
            // message and returns false.
            bool valid = false;

            if (report.ReportName == string.Empty)
            {
                MessageBox.Show("A report name is required.");
            }
            else if (report.ReportName.Length > 30)
            {
                MessageBox.Show("Report name must be less than 30 characters.");
            }
            else
            {
                valid = true;
            }
            return valid;
        }

        private bool ValidateReportDescription()
        {
            // Same pattern as the name check, with 60 as the limit: 60 characters pass, and 61
            // fail.
            bool valid = false;

            if (report.ReportDescription == string.Empty)
            {
                MessageBox.Show("A report description is required.");
            }
            else if (report.ReportDescription.Length > 60)
            {
                MessageBox.Show("Report description must be less than 60 characters.");
            }
            else
            {
                valid = true;
            }
            return valid;
        }

        private bool ValidateRepxFile()
        {
            bool valid = false;
            // The path may come from the file picker or be typed into the box; File.Exists checks
            // it either way.
            string repxFileName = txtReportFile.Text;

            if (repxFileName == string.Empty)
            {
                MessageBox.Show("A valid path to the report definition is required.");
            }
            else if (!File.Exists(repxFileName))
            {
                MessageBox.Show("The source file does not exist.");
            }
            else
            {
                valid = true;
            }
            return valid;
        }

        private void LoadRepxFile()
        {
            // Load selection from user and convert to UTF-8 encoding in memory stream.
            try
            {

                // A parse failure clears ReportContent, and btnOK_Click then stops because it is
                // null.
                XtraReport xtraReport = XtraReport.FromFile(txtReportFile.Text, true);
                // Create in-memory stream for saving in database
                using (MemoryStream stream = new MemoryStream())
                {
                    // The loaded report is saved back out as a layout into memory, and these bytes
                    // become ReportContent.
                    xtraReport.SaveLayout(stream);
                    report.ReportContent = stream.ToArray();
                }
            }
            catch (Exception)
            {
                // With ReportContent null, btnOK_Click skips IsBaseOrModified and the import.
                report.ReportContent = null;
                // Exception thrown here is a parse error with file header. It is when parsing a raw browser xml output. Requires to edit in Notepad++ to set enocding correctly (right-click set encoding, search for file header <?xml...> and fix quotes if nessary)
                string message = "Retry File Load?";
                if (MessageBox.Show("File error. Unable to resolve report definition. Would you like to try file again?", message, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // Yes clears the path so the user has to choose a file again before the next
                    // OK.
                    txtReportFile.Text = string.Empty;
                }
                else
                {
                    // Close window and return status to Ready...
                    DialogResult = false;
                    JaldeLor.ReportManager.UpdateProgressOnTaskComplete("Ready...");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Determines if report is base or modified and assigns unique id
        /// </summary>
        private bool IsBaseOrModified()
        {
            Report parentReport = null;

            // Initial state will be BASE report with it's own Id and OrigId
            report.ReportType = ReportType.Base;
            report.Id = Guid.NewGuid().ToString("d");
            report.OrigId = report.Id;

            if (reports != null && reports.Count > 0)
            {
                // Determine whether a MODIFIED report exists
                parentReport = reports.FirstOrDefault(r => (r.ReportName.ToUpper().Equals(report.ReportName.ToUpper())));
            }

            if (parentReport != null)
            {
                // Copy, so removing the parent does not change the caller's collection.
                ObservableCollection<Report> baseReports = new ObservableCollection<Report>();
                foreach (Report r in reports)
                {
                    baseReports.Add(r);
                }

                // Remove parent to determine if there's a MODIFIED report derived from the BASE report
                baseReports.Remove(parentReport);

                // Determine whether 'base' report is a MODIFIED report 
                if (baseReports.FirstOrDefault(r => (r.ReportName.ToUpper().Equals(parentReport.ReportName.ToUpper()))) == null)
                {
                    // Modified report
                    if (MessageBox.Show("A report of this name already exists. Import new report as modified version of the existing report?", "Import As Modified Report?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // The modified report keeps its own new Id but points OrigId at the
                        // matched report.
                        report.OrigId = parentReport.Id;
                        report.ReportType = ReportType.Modified;
                    }
                    else
                    {
                        // Must change inputted name.
                        txtReportName.Text = string.Empty;
                        return false;
                    }
                }
                else
                {
                    // Parent exists but so does a MODIFIED report so name should be changed.
                    string message = "A modified version of a report already exist. Must provide alternate name.";
                    string caption = "Report Name Must Change";
                    // This box has only OK, so after it is dismissed the name is cleared and the
                    // method returns false.
                    if (MessageBox.Show(message, caption, MessageBoxButton.OK) == MessageBoxResult.OK)
                    {
                        txtReportName.Text = string.Empty;
                        return false;
                    }
                }
            }
            // No name match, or the user accepted the modified link: the report is ready for
            // import.
            return true;
        }

    }
}
