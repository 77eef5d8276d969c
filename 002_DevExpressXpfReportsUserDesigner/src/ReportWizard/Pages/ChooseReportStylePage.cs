/*
 * Presents the report wizard's style step: a fixed list of five style options with one of them
 * selected. The wizard reads and writes the choice as a style identifier through the view
 * interface, which maps the identifier to and from the matching list entry.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraReports.Wizards;
    using DevExpress.XtraReports.Wizards.Views;

    [POCOViewModel]
    public class ChooseReportStylePage : WizardPageBase, IChooseReportStylePageView, IReportWizardPage {

        public IEnumerable<ReportStyleViewModel> ReportStyles { get; private set; }
        public virtual ReportStyleViewModel SelectedReportStyle { get; set; }

        public ChooseReportStylePage() {
            ReportStyles = new ReportStyleViewModel[]{
                new ReportStyleViewModel(ReportStyleId.Bold),
                new ReportStyleViewModel(ReportStyleId.Compact),
                new ReportStyleViewModel(ReportStyleId.Casual),
                new ReportStyleViewModel(ReportStyleId.Corporate),
                new ReportStyleViewModel(ReportStyleId.Formal)
            };
            // Defaults the selection to the first entry (Bold), so ReportStyleId has a value to
            // return before the wizard sets one.
            SelectedReportStyle = ReportStyles.First();
        }
        ReportStyleId IChooseReportStylePageView.ReportStyleId {
            get {
                return SelectedReportStyle.StyleId;
            }
            set {
                // Picks the first entry whose StyleId matches. An id that matches no entry leaves
                // SelectedReportStyle null.
                SelectedReportStyle = ReportStyles.FirstOrDefault(x => x.StyleId == value);
            }
        }
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_ChooseReportStyle.GetString(); }
        }
    }
}
