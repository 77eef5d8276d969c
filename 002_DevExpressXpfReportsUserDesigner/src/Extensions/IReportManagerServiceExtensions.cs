using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    /// <summary>
    /// Provides extension methods for the <see cref="IReportManagerService" /> interface.
    /// </summary>
    public static class IReportManagerServiceExtensions {
        /// <summary>
        /// Displays the specified report in a modal window.
        /// </summary>
        /// <param name="self">A report manager service which must be added to a report viewer.</param>
        /// <param name="report">The report to be displayed.</param>
        /// <param name="forcePreview">Specified whether to open the window in preview (view) mode.</param>
        /// <param name="forceEdit">Specifies whether to open the window in edit mode.</param>
        public static void ShowReport(this IReportManagerService self, XtraReport report, bool forcePreview = false, bool forceEdit = false) {
            // The report is passed directly, so info is null; the last argument stays false
            // because ShowReportWizard is the caller that passes true.
            self.ShowReport(report, null, forcePreview, forceEdit, false);
        }
        /// <summary>
        /// Displays the report described by the specified <see cref="ReportInfo" />.
        /// </summary>
        /// <param name="self">A report manager service which must be added to a report viewer.</param>
        /// <param name="info">The information about the report to be displayed.</param>
        /// <param name="forcePreview">Specified whether to open the window in preview (view) mode.</param>
        /// <param name="forceEdit">Specifies whether to open the window in edit mode.</param>
        public static void ShowReport(this IReportManagerService self, ReportInfo info, bool forcePreview = false, bool forceEdit = false) {
            // Mirrors the overload above: the report is null and the info describes which report
            // to open.
            self.ShowReport(null, info, forcePreview, forceEdit, false);
        }
        /// <summary>
        /// Shows the Report Wizard.
        /// </summary>
        /// <param name="self">A report manager service which must be added to a report viewer.</param>
        public static void ShowReportWizard(this IReportManagerService self) {
            // With neither a report nor an info and the last flag true, the wizard opens instead
            // of an existing report.
            self.ShowReport(null, null, false, false, true);
        }
        /// <summary>
        /// Updates the report described by the specified <paramref name="info"/>.
        /// </summary>
        /// <param name="self">An <see cref="IReportManagerService"/> instance.</param>
        /// <param name="info">A <see cref="ReportInfo"/> describing the report.</param>
        public static void UpdateReport(this IReportManagerService self, ReportInfo info) {
            // Only one of info and report is supplied; the other is always null.
            self.UpdateReport(info, null);
        }
        /// <summary>
        /// Updates the specified report.
        /// </summary>
        /// <param name="self">An <see cref="IReportManagerService"/> instance.</param>
        /// <param name="report">A report.</param>
        public static void UpdateReport(this IReportManagerService self, XtraReport report) {
            // Same rule as the overload above, with the report given and info null.
            self.UpdateReport(null, report);
        }
    }
}
