/*
 * Extends data source wizard customization with report wizard hooks: one adjusts the wizard model
 * and its container, and a try-pattern method creates the report, returning whether the out report
 * was produced.
 */
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
    public interface IWizardCustomizationService : IDataSourceWizardCustomizationService {
        void CustomizeReportWizard(ReportWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container);
        bool TryCreateReport(XtraReportModel model, out XtraReport report);
    }
}
