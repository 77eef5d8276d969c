/*
 * Holds the summary-options step of the report wizard. The wizard pushes per-column summary
 * settings in through the view interface, and the view binds to them together with the
 * ignore-null-values option.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    using System.Collections.Generic;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraReports.Wizards;
    using DevExpress.XtraReports.Wizards.Views;

    [POCOViewModel]
    public class ChooseSummaryOptionsPage : WizardPageBase, IChooseSummaryOptionsPageView, IReportWizardPage {
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_SummaryOptions.GetString(); }
        }

        public virtual bool IgnoreNullValues { get; set; }
        public virtual IEnumerable<ColumnInfoSummaryOptions> SummaryOptions { get; protected set; }

        /// <summary>
        /// Assigns the array as the whole collection rather than editing the old one, so a view
        /// bound to SummaryOptions gets a fresh value on each fill.
        /// </summary>
        void IChooseSummaryOptionsPageView.FillSummaryOptions(ColumnInfoSummaryOptions[] summaryOptions) {
            SummaryOptions = summaryOptions;
        }

        void IChooseSummaryOptionsPageView.ShowWaitIndicator(bool show) {
        }
    }
}
