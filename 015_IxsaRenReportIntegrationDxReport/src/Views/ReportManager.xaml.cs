/*
 * Main report window: it loads the report list from a ReportRepository into a grid and lets the
 * user import, export, delete, edit, view or design the selected report. Clicking a grid row sets
 * ActiveReport through DataGrid_SelectionChanged, and the menu handlers act on that report. The
 * handlers clear the selection when they finish, which also resets ActiveReport. Loading report
 * bytes into an XtraReport runs on the thread pool, while window and status work is posted back
 * through the Dispatcher. Status text goes into Status.Message and is cleared five seconds later
 * by UpdateProgressOnTaskComplete; errors are logged with LogErrors and reported there as "An
 * error occurred...".
 */
using DevExpress.XtraReports.UI;
using Microsoft.Win32;
using IxsaRen.ReportIntegration.DexAssembly;
using IxsaRen.ReportIntegration.DxReporting.Errors;
using IxsaRen.ReportIntegration.DxReporting.Models;
using IxsaRen.ReportIntegration.DxReporting.Services;
using ReportManager.Providers;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace IxsaRen.ReportIntegration.DxReporting.Views
{
    /// <summary>
    /// Interaction logic for ReportManager.xaml 
    /// </summary>
    [ShowHelp]
    public partial class ReportManager : Window
    {
        /// <summary>
        /// Shared status holder; handlers write Message directly or through
        /// UpdateProgressOnTaskComplete, which also schedules clearing it.
        /// </summary>
        public StatusUpdate Status { get; set; } = new StatusUpdate();
        public ReportManager()
        {
            InitializeComponent();
            this.ActiveReport = null;
            this.ReportRepository = new ReportRepository();
            this.Reports = this.ReportRepository.GetReportList();
            // The grid shows this exact collection, and the same instance is handed to the import
            // popup and used for filtering through its default view.
            this.ReportsGrid.ItemsSource = this.Reports;
            this.UpdateProgressOnTaskComplete("Ready...");
        }


        /// <summary>
        /// The report that is currently selected in the active Report grid.  This is the active item on which menu operations are performed.
        /// </summary>
        public Report ActiveReport { get; set; }
        /// <summary>
        /// The report being opened in the designer.
        /// </summary>
        public XtraReport DesignerReport { get; private set; }
        /// <summary>
        /// The collection of available reports.  Holds the reports that are displayed in the report grid.
        /// </summary>
        internal ObservableCollection<Report> Reports { get; private set; }
        /// <summary>
        /// Interface to the report repository.
        /// </summary>
        internal IReportRepository ReportRepository { get; private set; }
        /// <summary>
        /// Default collection view of the reports.  Used in filtering operations.
        /// </summary>
        internal ICollectionView ReportCollectionView { get; private set; }
        #region Events

        private void ImportReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Status.Message = "Importing Report...";
                // The popup receives the grid's own collection rather than a copy.
                ImportReportPopupWindow importReportWindow = new ImportReportPopupWindow(this.Reports);
                importReportWindow.Owner = this;
                importReportWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // ShowDialog blocks until the popup closes, so the selection is cleared only
                // afterwards.
                importReportWindow.ShowDialog();
                // When a row was selected, clearing it raises SelectionChanged, which sets
                // ActiveReport back to null.
                this.ReportsGrid.SelectedItem = null;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                this.ReportsGrid.SelectedItem = null;
                this.UpdateProgressOnTaskComplete("An error occurred...");
            }
        }
        private async void ExportReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog starts in the user's Personal (documents) folder and appends the
                // .repx extension when the user omits it.
                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    Filter = "Report defenition file (*.repx)|*.repx",
                    Title = "Export Report Defenition",
                    AddExtension = true
                };
                var close = saveFileDialog.ShowDialog();
                // ShowDialog returns a nullable bool; only an explicit true (the user confirmed a
                // file) continues, and cancelling does nothing.
                if (close == true)
                {
                    bool success = false;
                    // Deserialising and writing the layout run off the UI thread; success is
                    // captured by the lambda and read after the await.
                    await Task.Run(() =>
                    {
                        // With no ReportContent, success stays false and the user sees the
                        // export-failed message instead.
                        if (this.ActiveReport.ReportContent != null)
                        {
                            using (Stream ms = new MemoryStream(this.ActiveReport.ReportContent))
                            {
                                // The stored bytes are loaded into an XtraReport and its layout is
                                // written as XML to the chosen file.
                                XtraReport.FromStream(ms, true).SaveLayoutToXml(saveFileDialog.FileName);
                                success = true;
                            }
                        }
                    });

                    this.ReportsGrid.UnselectAll();
                    if (success)
                    {
                        MessageBoxResult messageResult = MessageBox.Show("Success! Report has been exported.");
                        if (messageResult == MessageBoxResult.OK)
                        {
                            this.UpdateProgressOnTaskComplete("Report Exported Successfully! Location: " + saveFileDialog.FileName);
                        }
                    }
                    else
                    {
                        MessageBoxResult messageResult = MessageBox.Show("Error! Report export failed. See log for details.", "PC Report Export");
                        if (messageResult == MessageBoxResult.OK)
                        {
                            this.UpdateProgressOnTaskComplete("Error Occurred On Export");
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                this.UpdateProgressOnTaskComplete("An error occurred...");
            }
        }
        private async void DeleteReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any answer other than Yes leaves the report untouched.
                var messageResult = MessageBox.Show("Are you sure you want to delete this report?", "Delete Selected Report?", MessageBoxButton.YesNo);
                if (messageResult == MessageBoxResult.Yes)
                {
                    this.Status.Message = "Deleting report...";
                    // A non-null result from DeleteReport counts as success and null as failure;
                    // ActiveReport must be set here, or reading Id throws and the catch reports
                    // the error.
                    if (this.ReportRepository.DeleteReport(this.ActiveReport.Id) != null)
                    {
                        var resultsMessage = "Success! Report has been removed from the collection.";
                        var header = "Delete Report";
                        if (MessageBox.Show(resultsMessage, header, MessageBoxButton.OK) == MessageBoxResult.OK)
                        {
                            this.UpdateProgressOnTaskComplete("Success! Report has been removed.");
                        }
                    }
                    else
                    {
                        var resultsMessage = "Error! Failed to delete report. See log for details.";
                        var header = "Delete Report";
                        if (MessageBox.Show(resultsMessage, header, MessageBoxButton.OK) == MessageBoxResult.OK)
                        {
                            this.UpdateProgressOnTaskComplete("Error Deleting Report...");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                this.UpdateProgressOnTaskComplete("An error occurred...");
            }
        }
        private async void EditProperties_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                EditReportPropertiesPopupWindow editReportWindow =
                    new EditReportPropertiesPopupWindow(this.ActiveReport) { Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner };
                // Changes are saved only when the popup closes with a true result.
                if (editReportWindow.ShowDialog() == true)
                {
                    // report stays null when the popup returned no Report or UpdateReport returned
                    // null, and both cases end in the error message.
                    Report report = null;
                    Report editReport = editReportWindow.Report;
                    if (editReport != null)
                    {
                        report = this.ReportRepository.UpdateReport(editReport);
                    }
                    if (report != null)
                    {
                        MessageBoxResult messageResult = MessageBox.Show("Success! Report has been updated.");
                        if (messageResult == MessageBoxResult.OK)
                        {
                            this.UpdateProgressOnTaskComplete("Success! Report has been updated.");
                        }
                    }
                    else
                    {
                        MessageBoxResult messageResult = MessageBox.Show("Error saving report. Report updates not made. See error log for details.");
                        if (messageResult == MessageBoxResult.OK)
                        {
                            this.UpdateProgressOnTaskComplete("Error: Report update failed...");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                this.UpdateProgressOnTaskComplete("An error occurred...");
            }
        }
        private async void ViewReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Viewing needs a selected row; with none, the handler does nothing.
                if (this.ReportsGrid.SelectedItem != null)
                {
                    // Starting a task that only posts to the Dispatcher puts the status change on
                    // the UI thread at Normal priority. The await finishes once the change is
                    // queued, not once it is shown.
                    await Task.Factory.StartNew(() => 
                    {this.Dispatcher.BeginInvoke(new Action(() => { this.Status.Message = "Loading report..."; }), DispatcherPriority.Normal); });
                    XtraReport report = null;
                    // The report is built from its bytes on the thread pool. ConfigureReport takes
                    // it by ref, so the service may replace the instance the viewer receives.
                    await Task.Run(() =>
                    {
                        using (Stream ms = new MemoryStream(this.ActiveReport.ReportContent))
                        {
                            report = XtraReport.FromStream(ms, true);
                        }
                        if (report != null)
                        {
                            ReportService.ConfigureReport(ref report);
                        }
                    });
                    // The viewer window is built and shown on the UI thread through the Dispatcher
                    // at Background priority, after the queued status update.
                    await Task.Factory.StartNew(() => 
                    {
                        this.Dispatcher.BeginInvoke(new Action(() => { ReportViewer viewer = new ReportViewer(report); viewer.Show(); }), DispatcherPriority.Background);
                    });
                    // The selection is cleared once the viewer is queued, possibly before it
                    // appears.
                    this.ReportsGrid.UnselectAll();
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                this.UpdateProgressOnTaskComplete("An error occurred...");
            }
        }
        /// <summary>
        /// Serves both the CreateNewReport button, which opens an empty designer, and buttons that
        /// open the selected report in the designer.
        /// </summary>
        private async void OpenDesigner_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait cursor is set only while the designer window has not yet loaded; this
                // method resets it only in the catch.
                if (!JaldeLor.DesignerWindow.IsLoaded)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                }
                Button button = (sender as Button);
                // For CreateNewReport, ActiveReport is cleared so the later null check skips
                // loading a report.
                if (button.Equals(this.CreateNewReport))
                {
                    this.ActiveReport = null;
                    JaldeLor.ReportManager.ReportsGrid.UnselectAll();
                }
                // All three posts go to the UI thread. The Normal-priority status update runs
                // before the two Background items, and those two run in the order posted, so the
                // status clears only after the designer work.
                await Task.Factory.StartNew(() => 
                {
                    this.Dispatcher.BeginInvoke( new Action(() => {this.Status.Message = "Designer loading...";}), DispatcherPriority.Normal);
                    this.Dispatcher.BeginInvoke(new Action(() => 
                    {
                        // A null DesignerWindow counts as not visible. A visible but minimised
                        // designer is restored to Normal before Activate so it comes back to the
                        // front.
                        if (JaldeLor.DesignerWindow?.IsVisible ?? false)
                        {
                            if (JaldeLor.DesignerWindow.WindowState == WindowState.Minimized)
                            {
                                JaldeLor.DesignerWindow.WindowState = WindowState.Normal;
                            }
                            JaldeLor.DesignerWindow.Activate();
                        }
                        else
                        {
                            JaldeLor.DesignerWindow.Show();
                        }

                        // Unlike ViewReport_Click, this loads the report bytes on the UI thread
                        // inside the posted action.
                        if (this.ActiveReport != null)
                        {
                            XtraReport report = null;
                            using (Stream ms = new MemoryStream(this.ActiveReport.ReportContent))
                            {
                                report = XtraReport.FromStream(ms, true);
                            }
                            if (report != null)
                            {
                                // The designer opens the object ConfigureReport returns.
                                JaldeLor.DesignerWindow.reportDesigner.OpenDocument(ReportService.ConfigureReport(ref report));
                                JaldeLor.ReportManager.ReportsGrid.UnselectAll();
                            }
                        }
                    }), DispatcherPriority.Background);

                    // An empty message blanks the status right away; the timer it starts clears it
                    // again later.
                    this.Dispatcher.BeginInvoke(
                                                new Action(() => { this.UpdateProgressOnTaskComplete(""); }),
                                               DispatcherPriority.Background);
                });
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                this.UpdateProgressOnTaskComplete("An error occurred...");
                Mouse.OverrideCursor = null;
            }

        }
        private void OpenHelpWindow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens help for the topic named by this string.
                Dex.ShowHelp("DE Report Manager");
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
        }
        private void FilterReportsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                //filter the report results based on the text in the search text box.
                TextBox textBox = (TextBox)sender;
                string filter = textBox.Text;
                // The default view of the grid's ItemsSource is fetched on each keystroke; its
                // Filter decides which reports the grid shows.
                this.ReportCollectionView = CollectionViewSource.GetDefaultView(this.ReportsGrid.ItemsSource);

                // Empty text removes the filter so every report is shown again.
                if (filter == string.Empty)
                {
                    if (this.ReportCollectionView != null)
                    {
                        this.ReportCollectionView.Filter = null;
                    }
                }
                else
                {
                    if (this.ReportCollectionView != null)
                    {
                        // Matching ignores case by comparing upper-cased text. Example: "inv"
                        // shows "Invoice Summary" but hides "Open Invoices". A report named
                        // exactly "filterGrid" is shown only when the whole filter text equals
                        // that name, ignoring case.
                        this.ReportCollectionView.Filter = o =>
                        {
                            Report report = o as Report;
                            if (report.ReportName == "filterGrid")
                            {
                                return (report.ReportName.ToUpper() == filter.ToUpper());
                            }
                            else
                            {
                                return (report.ReportName.ToUpper().StartsWith(filter.ToUpper()));
                            }
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }

        }
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The as cast leaves ActiveReport null when the selection is cleared or the item
                // is not a Report, and every menu handler reads this value.
                this.ActiveReport = ((DataGrid)sender).SelectedItem as Report;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
        }
        private void ReportsGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A click that lands on the grid's ScrollViewer, rather than on a row, clears the
                // selection.
                if (e.OriginalSource is ScrollViewer)
                {
                    DataGrid source = (sender as DataGrid);
                    source.UnselectAll();
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
        }
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The exact type is compared, so any mouse-down whose Source is not exactly a
                // DataGrid clears the selection.
                if (e.Source.GetType()!= typeof(DataGrid))
                {
                    this.ReportsGrid.UnselectAll();
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the message at once and starts a new five-second one-shot timer on each call;
        /// earlier timers keep running. Example: "A" at 0 s and "B" at 3 s means the first timer
        /// clears "B" at 5 s, after only 2 s on screen.
        /// </summary>
        internal void UpdateProgressOnTaskComplete(string message)
        {
            try
            {
                this.Status.Message = message;
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromSeconds(5);
                timer.Tick += Timer_Tick;
                timer.Start();
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
        }
        /// <summary>
        /// Stopping on the first tick makes each timer fire once; timers from
        /// UpdateProgressOnTaskComplete all use five seconds, so they pass the interval check and
        /// clear the status.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            (sender as DispatcherTimer).Stop();
            if ((sender as DispatcherTimer).Interval == TimeSpan.FromSeconds(5))
            {
                this.Status.Message = "";
            }
        }
        #endregion
    }
}
