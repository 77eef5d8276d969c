// The report wizard's page marker and its style choice, which 002's report wizard pages use but the copy lacks.
using DevExpress.XtraReports.Wizards;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
    // Marks the pages that belong to the report wizard (as against the data source wizard's).
    public interface IReportWizardPage { }
}

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    public class ReportStyleViewModel {
        public ReportStyleViewModel(ReportStyleId styleId) { StyleId = styleId; }
        public ReportStyleId StyleId { get; private set; }
        public string DisplayName { get { return StyleId.ToString(); } }
    }
}
