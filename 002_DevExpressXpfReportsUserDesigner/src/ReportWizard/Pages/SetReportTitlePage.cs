/*
 * View model for the wizard page that sets the report title. It gives the page its localized
 * description and exposes the title as a settable virtual property of the POCO view model.
 */
using System.Text;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [ POCOViewModel]
    public class SetReportTitlePage : WizardPageBase, ISetReportTitlePageView, IReportWizardPage {

        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_SetReportTitle.GetString(); }
        }

        public virtual string Title { get; set; }
    }
}
