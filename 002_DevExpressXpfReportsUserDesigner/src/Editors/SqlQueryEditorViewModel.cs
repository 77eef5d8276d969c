/*
 * View model for the query wizard dialog: it passes the services registry, settings and data
 * source model to its base and adds a required parameter service.
 */
using System.Collections.Generic;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SqlQueryEditorViewModel : ConnectionConfigurationViewModelBase {
        public SqlQueryEditorViewModel(IParameterService parameterService, IEnumerable<EntryBase> servicesRegistry, DataSourceWizardSettings dataSourceWizardSettings, IDataSourceModel dataSourceModel)
            : base(servicesRegistry, dataSourceWizardSettings, dataSourceModel) {
                // Throws on a null parameter service before anything is stored.
                Guard.ArgumentNotNull(parameterService, "parameterService");
                ParameterService = parameterService;
            }
        public IParameterService ParameterService { get; private set; }

        /// <summary>
        /// The wizard opens directly at the query configuration page.
        /// </summary>
        public override System.Type StartPage {
            get { return typeof(ConfigureQueryPage<IDataSourceModel>); }
        }
    }
}
