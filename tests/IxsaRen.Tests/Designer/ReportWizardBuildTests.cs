/*
 * Checks that ReportCreationController.BuildReport returns the report a registered
 * IWizardCustomizationService makes in TryCreateReport. The Hook double answers the customization
 * and data source calls with nothing and always supplies its Report field; Controller registers
 * the given service entries through Initialize before the build.
 */
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.Utils.IoC;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // What the wizard makes when it finishes: the host's hook (015's ReportWizard.TryCreateReport) comes first.
    // (The built-in build creates bands through ToolboxItem, which Mono runs only with a designer host.)
    public class ReportWizardBuildTests
    {
        class Hook : IWizardCustomizationService
        {
            public XtraReport Report;
            public void CustomizeReportWizard(ReportWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container) { }
            public void CustomizeDataSourceWizard(DataSourceWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container) { }
            public bool TryCreateDataSource(IDataSourceModel model, out object dataSource, out string dataMember) { dataSource = null; dataMember = null; return false; }
            /// <summary>
            /// Returning true with Report set is what the test expects BuildReport to hand back, as
            /// the same instance.
            /// </summary>
            public bool TryCreateReport(XtraReportModel model, out XtraReport report) { report = Report; return true; }
        }

        static ReportCreationController Controller(params EntryBase[] services)
        {
            var controller = new ReportCreationController();
            controller.Initialize(null, services);
            return controller;
        }

        [Fact]
        public void HostHookSuppliesTheReport()
        {
            var made = new XtraReport { Name = "FromHost" };
            var hook = new Hook { Report = made };
            // The hook is registered as an instance under the service interface, so the controller
            // can find it among its services.
            var entry = new InstanceEntry { ServiceType = typeof(IWizardCustomizationService), Instance = hook };
            Assert.Same(made, Controller(entry).BuildReport(new XtraReportModel { ReportType = ReportType.Standard }));
        }
    }
}
