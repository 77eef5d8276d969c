/*
 * Adapts the data source wizard for use as a standalone data source editor: it forces a given
 * start page, passes the wizard model to optional callbacks, and implements the report-wizard
 * interface with members that do nothing. CustomizeDataSourceWizard first lets an optional wrapped
 * service customize and then overrides StartPage, so the wrapped service's start page never
 * survives. TryCreateDataSource reports success without creating anything, and the model reaches
 * the caller only through wizardFinished.
 */
using System;
using System.Windows;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    class DataSourceEditorWizardCustomizationService : IWizardCustomizationService, IDataSourceWizardCustomizationService {
        /// <summary>
        /// May be null; the Do calls skip it in that case, as they do for both callbacks.
        /// </summary>
        readonly IDataSourceWizardCustomizationService customerCustomizationService;
        readonly Type startPage;
        readonly Action<IDataSourceModel> customizeModel;
        readonly Action<IDataSourceModel> wizardFinished;
        public DataSourceEditorWizardCustomizationService(IDataSourceWizardCustomizationService customerCustomizationService, Type startPage, Action<IDataSourceModel> customizeModel = null, Action<IDataSourceModel> wizardFinished = null) {
            Guard.ArgumentNotNull(startPage, "startPage");
            this.customerCustomizationService = customerCustomizationService;
            this.startPage = startPage;
            this.customizeModel = customizeModel;
            this.wizardFinished = wizardFinished;
        }
        public void CustomizeDataSourceWizard(DataSourceWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container) {
            customerCustomizationService.Do(x => x.CustomizeDataSourceWizard(customization, container));
            customization.StartPage = startPage;
            customizeModel.Do(x => x(customization.Model));
        }

        public bool TryCreateDataSource(IDataSourceModel model, out object dataSource, out string dataMember) {
            wizardFinished.Do(x => x(model));
            dataSource = null;
            dataMember = null;
            // Returning true with null outputs ends the wizard successfully. TryCreateReport
            // returns false, so no report is produced.
            return true;
        }
        void IWizardCustomizationService.CustomizeReportWizard(ReportWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container) {
        }
        bool IWizardCustomizationService.TryCreateReport(XtraReportModel model, out XtraReport report) {
            report = null;
            return false;
        }
    }
}
