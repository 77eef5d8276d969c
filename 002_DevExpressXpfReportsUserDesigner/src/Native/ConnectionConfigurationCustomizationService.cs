/*
 * Customizes the data source wizard so that its connection pages are the NoQuery variants, and
 * leaves the report wizard as it is. Creating a data source reports success while setting both the
 * data source and the data member to null. Creating a report returns false with no report.
 */
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Pages;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    class ConnectionConfigurationCustomizationService : IWizardCustomizationService, IDataSourceWizardCustomizationService
    {
        void IDataSourceWizardCustomizationService.CustomizeDataSourceWizard(DataSourceWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container)
        {
            // Registering under the generic page type makes the container give back the NoQuery
            // subclass wherever that page type is requested.
            container.RegisterType<ChooseConnectionPage<IDataSourceModel>, ChooseConnectionPageNoQuery>();
            container.RegisterType<ConnectionPropertiesPage<IDataSourceModel>, ConnectionPropertiesPageNoQuery>();
        }

        bool IDataSourceWizardCustomizationService.TryCreateDataSource(IDataSourceModel model, out object dataSource, out string dataMember)
        {
            dataSource = null;
            dataMember = null;
            return true;
        }

        bool IWizardCustomizationService.TryCreateReport(XtraReportModel model, out XtraReport report)
        {
            report = null;
            return false;
        }

        void IWizardCustomizationService.CustomizeReportWizard(ReportWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container)
        {
        }
    }
}
