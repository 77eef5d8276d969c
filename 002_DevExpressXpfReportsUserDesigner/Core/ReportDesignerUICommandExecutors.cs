using System;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    /// <summary>The UI a new report goes through before it opens (ReportDesigner.NewReportUIService), e.g. the report wizard.</summary>
    public interface INewReportUIService {
        /// <summary>Returns the report to open, or null when the user cancels.</summary>
        XtraReport CreateReport(XtraReport newReport, IDialogService wizardDialogService, IReportStorage storage);
    }
    static class ReportDesignerUICommandExecutors {
        /// <summary>Opens the new report, after the new-report UI when the designer has one; a cancelled UI opens nothing.</summary>
        public static void CreateReportUsingNewReportUIService(XtraReport newReport, INewReportUIService newReportUIService, IDialogService wizardDialogService, IReportStorage storage, Func<XtraReport, ReportDesignerDocument> openDocument) {
            var report = newReportUIService == null ? newReport : newReportUIService.CreateReport(newReport, wizardDialogService, storage);
            if(report != null)
                openDocument(report);
        }
    }
}
