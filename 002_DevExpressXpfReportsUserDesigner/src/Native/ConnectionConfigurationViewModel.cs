/*
 * Adapts the data source wizard's connection configuration view model so that the caller chooses
 * which page the wizard opens on. The start page type is fixed at construction and returned
 * unchanged by StartPage; the services, settings and model are passed straight to the base.
 */
using System;
using System.Collections.Generic;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.Xpf.DataAccess.DataSourceWizard;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ConnectionConfigurationViewModel : ConnectionConfigurationViewModelBase {
        private readonly Type startPage;

        public ConnectionConfigurationViewModel(IEnumerable<EntryBase> servicesRegistry, DataSourceWizardSettings dataSourceWizardSettings, IDataSourceModel dataSourceModel, Type startPage)
            : base(servicesRegistry, dataSourceWizardSettings, dataSourceModel) {
            this.startPage = startPage;
        }

        public override Type StartPage {
            get { return startPage; }
        }
    }
}
