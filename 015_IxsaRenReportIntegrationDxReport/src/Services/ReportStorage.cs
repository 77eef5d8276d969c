/*
 * Implements the report designer's storage on local .repx files: reports are opened from and saved
 * to files the user picks. CreateNew and CreateNewSubreport hand out empty reports already bound
 * to the shared connection from ReportService. Load repeats the connection setup of
 * ReportService.ConfigureReport, but its handlers reuse one parameter set read at load time.
 */
namespace IxsaRen.ReportIntegration.DxReporting.Services
{
    using System;
    using DevExpress.Xpf.Reports.UserDesigner;
    using DevExpress.XtraReports.UI;
    using System.IO;
    using DevExpress.XtraReports.Native;
    using Errors;
    using System.Windows.Forms;
    using Utils;
    using System.IO.IsolatedStorage;
    using System.Windows;
    using DevExpress.XtraPrinting;
    using System.Data.SqlClient;
    using DevExpress.DataAccess.ConnectionParameters;

    internal class ReportStorage : IReportStorage
    {
        public XtraReport CreateNew()
        {
            try
            {
                // Only top-level reports get the hidden UserName and Company parameters;
                // CreateNewSubreport below does not add them.
                XtraReport report = ReportService.AddParameters(new XtraReport());
                report.DataSource = ReportService.GetSqlDataSource();
                return report;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                return null;
            }
        }

        public XtraReport CreateNewSubreport()
        {
            try
            {
                XtraReport report = new XtraReport();
                report.DataSource = ReportService.GetSqlDataSource();
                return report;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Logs the exception and returns its message unchanged for display.
        /// </summary>
        public string GetErrorMessage(Exception exception)
        {
            LogErrors.LogException(exception);
            return exception.Message;
        }

        /// <summary>
        /// reportID is used as a file path, and FromFile's second argument asks for the report's
        /// saved state to be loaded as well. Any failure is logged and the method returns whatever
        /// report it holds. That is null if the file could not be read, or the loaded report
        /// configured only part way if, for example, the main DataSource is not a SqlDataSource.
        /// </summary>
        public XtraReport Load(string reportID, IReportSerializer designerReportSerializer)
        {
            XtraReport report = null;
            try
            {
                report = XtraReport.FromFile(reportID, true);
                MsSqlConnectionParameters msSqlParams = ReportService.GetConnParams();
                foreach (XRControl control in report.AllControls<XRControl>())
                {
                    if (control is XRSubreport && (control as XRSubreport).ReportSource != null)
                    {
                        var subDataSource = (control as XRSubreport).ReportSource.DataSource as DevExpress.DataAccess.Sql.SqlDataSource;
                        if (subDataSource != null)
                        {
                            subDataSource.ConnectionParameters = msSqlParams;
                            subDataSource.ConnectionName = ReportService.REPORT_CONNECTION_NAME;
                            subDataSource.ConfigureDataConnection += (s, e) =>
                            {
                                e.ConnectionParameters = msSqlParams;
                            };
                        }
                    }
                }

                // The parameter handler is attached before the main source is touched, so it stays
                // attached even if the cast below fails. The main source gets a fresh parameter
                // set, but its handler supplies msSqlParams, the same object the subreports share.
                report.ParametersRequestBeforeShow += new EventHandler<DevExpress.XtraReports.Parameters.ParametersRequestEventArgs>(ReportService.Report_ParametersRequestBeforeShow);
                (report.DataSource as DevExpress.DataAccess.Sql.SqlDataSource).ConnectionParameters = ReportService.GetConnParams();
                (report.DataSource as DevExpress.DataAccess.Sql.SqlDataSource).ConnectionName = ReportService.REPORT_CONNECTION_NAME;

                (report.DataSource as DevExpress.DataAccess.Sql.SqlDataSource).ConfigureDataConnection += (s, e) =>
                {
                    e.ConnectionParameters = msSqlParams;
                };

                return report;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
            return report;
        }

        /// <summary>
        /// Returns the chosen path only when it ends in ".repx" by case-sensitive match; a
        /// cancelled dialog, any other ending or an error gives null.
        /// </summary>
        public string Open(IReportDesignerUI designer)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    Filter = "Report defenition file (*.repx)|*.repx",
                    Title = "Select Report Defenition File"
                };
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var fileName = openFileDialog.FileName;
                    if (fileName.EndsWith(".repx"))
                    {
                        return fileName;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
            return null;
        }

        /// <summary>
        /// Clears the hidden UserName and Company values before writing, so the exported file
        /// carries no user or company. This happens even if the dialog is cancelled, and the values
        /// return only through Report_ParametersRequestBeforeShow where that handler is attached.
        /// The layout is written as XML to the chosen path. An empty string is returned in every
        /// case, including failure, which is logged and then reported in a message box.
        /// </summary>
        public string Save(string reportID, IReportProvider reportProvider, bool saveAs, string reportTitle, IReportDesignerUI designer)
        {
            try
            {
                XtraReport report = reportProvider.GetReport();
                foreach (var val in report.Parameters)
                {
                    if (val.Name.Equals("UserName") || (val.Name.Equals("Company")))
                    {
                        val.Value = string.Empty;
                    }
                }

                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    Filter = "Report defenition file (*.repx)|*.repx",
                    Title = "Export Report Defenition",
                    AddExtension = true
                };
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (report != null)
                    {
                        var fileName = saveFileDialog.FileName;
                        report.SaveLayoutToXml(saveFileDialog.FileName);
                        System.Windows.MessageBox.Show("Success! Report has been exported.");
                    }
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                System.Windows.MessageBox.Show("Unable to save report. See error log for details.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Both capability checks return true unconditionally.
        /// </summary>
        bool IReportStorage.CanCreateNew()
        {
            return true;
        }

        bool IReportStorage.CanOpen()
        {
            return true;
        }
    }
}
