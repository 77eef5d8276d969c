/*
 * Holds the wizard context values and tests whether a report's extensions mark it as an opened
 * report.
 */
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class WizardInitializationKeys {
        public const string OpenedReport = "OpenedReport";
        public const string NewReport = "NewReport";
        public static bool IsOpenedReport(this XtraReport report) {
            string wizardReportType = null;
            // False when the WizardContextKey entry is missing or holds any value other than
            // OpenedReport, NewReport included.
            return report.Extensions.TryGetValue("WizardContextKey", out wizardReportType)
                && wizardReportType == OpenedReport;
        }
    }
}
