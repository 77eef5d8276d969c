/*
 * Shows an XtraReport in a document preview window. The constructor stores the report, shows a
 * wait cursor and subscribes to load and document-creation-error events. When the preview control
 * loads, it takes the report as its source and starts document creation. On a creation error, the
 * report's page building stops, the error is logged, the user is told, and the window closes after
 * returning focus to the ReportManager. DocumentPreview_DocumentLoaded resets the manager's status
 * to "Ready...".
 */
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using IxsaRen.ReportIntegration.DexAssembly;
using IxsaRen.ReportIntegration.DxReporting.Errors;
using System;
using System.Windows;
using System.Windows.Input;

namespace IxsaRen.ReportIntegration.DxReporting.Views
{
    /// <summary>
    /// Interaction logic for ReportViewer.xaml 
    /// </summary>
    [ShowHelp]
    public partial class ReportViewer : Window
    {
        private XtraReport report;
        public ReportViewer(XtraReport report)
        {
            InitializeComponent();
            this.ShowInTaskbar = true;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The wait cursor stays until the window's Loaded event clears it in
            // ReportViewer_Loaded.
            Mouse.OverrideCursor = Cursors.Wait;
            this.Loaded += ReportViewer_Loaded;
            this.documentPreview.Loaded += DocumentPreview_Loaded;
            this.report = report;
            // The error handler is attached before any document is built, so failures during the
            // first build are caught.
            this.report.PrintingSystem.CreateDocumentException += PrintingSystem_CreateDocumentException;
        }

        private void DocumentPreview_Loaded(object sender, RoutedEventArgs e)
        {
            this.documentPreview.DocumentSource = this.report;
            // The handler is attached again on the preview document's PrintingSystem.
            this.documentPreview.Document.PrintingSystem.CreateDocumentException += PrintingSystem_CreateDocumentException;
            // Starts building the report's pages; the true argument asks for the pages to be built
            // in the background.
            this.report.CreateDocument(true);
        }

        private void ReportViewer_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
        }
        private void DocumentPreview_DocumentLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (JaldeLor.ReportManager != null)
                {
                    // The manager's status goes back to "Ready..." once the document has loaded,
                    // and clears five seconds later.
                    JaldeLor.ReportManager.UpdateProgressOnTaskComplete("Ready...");
                }
            }
            catch (Exception ex)
            {
                IxsaRen.ReportIntegration.DxReporting.Errors.LogErrors.LogException(ex);
            }
        }
        private void PrintingSystem_CreateDocumentException(object sender, ExceptionEventArgs args)
        {
            try
            {
                if (args != null)
                {
                    // The error is logged first, so it is recorded even when no report is held and
                    // no dialog appears.
                    LogErrors.LogException(args.Exception);
                    if (this.report != null)
                    {
                        this.report.StopPageBuilding();
                        // StopPageBuilding halts further pages, and Handled marks the exception as
                        // dealt with by this handler.
                        args.Handled = true;
                        var header = "Document Creation Error";
                        if (MessageBox.Show("Error encountered during document creation. Unable to run report. See error log for details.", header, MessageBoxButton.OK) == MessageBoxResult.OK)
                        {
                            if (JaldeLor.ReportManager != null)
                            {
                                JaldeLor.ReportManager.Activate();
                            }
                            // The viewer closes only after the message box is dismissed with OK,
                            // once focus has gone back to the ReportManager.
                            this.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IxsaRen.ReportIntegration.DxReporting.Errors.LogErrors.LogException(ex);
            }
        }
    }

}
