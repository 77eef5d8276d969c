// Stand-in for the DevExpress data source wizard's connection pages (DataAccess.Wizard presenters and views),
// written from 002's ChooseConnectionPageNoQuery and ConnectionPropertiesPageNoQuery. A page tells which page
// comes next and whether Next and Finish are open; the view supplies the user's choices.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;

namespace DevExpress.DataAccess.Wizard {
    public enum SensitiveInfoSavingBehavior { Prompt, Always, Never }
}

namespace DevExpress.DataAccess.Sql.DataApi {
    static class NamespaceHolder { }
}

namespace DevExpress.DataAccess.Native {
    public class ProviderLookupItem {
        public ProviderLookupItem(string providerKey, string displayName) { ProviderKey = providerKey; DisplayName = displayName; }
        public string ProviderKey { get; private set; }
        public string DisplayName { get; private set; }
    }
}

namespace DevExpress.DataAccess.UI.Wizard {
    public interface IWizardRunnerContext {
        bool Confirm(string message);
        void ShowMessage(string message);
    }
}

namespace DevExpress.DataAccess.Wizard.Views {
    public interface IChooseConnectionPageView {
        bool ShouldCreateNewConnection { get; }
        string ExistingConnectionName { get; }
        void Initialize(IEnumerable<SqlDataConnection> connections, bool allowNewConnection);
    }
    public interface IConnectionPropertiesPageView {
        string SelectedProviderKey { get; }
        DataConnectionParametersBase GetConnectionParameters();
    }
}

namespace DevExpress.DataAccess.Wizard.Presenters {
    public abstract class WizardPageBase<TView, TModel> where TModel : IDataSourceModel {
        protected WizardPageBase(TView view) { View = view; }
        protected TView View { get; private set; }
        public TModel Model { get; set; }
        public virtual bool MoveNextEnabled { get { return GetNextPageType() != null; } }
        public virtual bool FinishEnabled { get { return false; } }
        public abstract Type GetNextPageType();
        protected Type ConfigureQueryPageType { get { return typeof(ConfigureQueryPage<TModel>); } }
    }
    public class ConfigureQueryPage<TModel> where TModel : IDataSourceModel { }
    public class SaveConnectionPage<TModel> where TModel : IDataSourceModel { }

    public class ChooseConnectionPage<TModel> : WizardPageBase<IChooseConnectionPageView, TModel> where TModel : IDataSourceModel {
        readonly IConnectionStorageService connectionStorageService;
        readonly SqlWizardOptions options;
        /// <summary>
        /// This stub accepts context and databaseCredentialsSavingBehavior but never stores or uses
        /// them, so the page shows no prompts and applies no credential-saving rule; in DevExpress,
        /// SensitiveInfoSavingBehavior decides whether user credentials are saved with the
        /// connection.
        /// </summary>
        public ChooseConnectionPage(IChooseConnectionPageView view, IWizardRunnerContext context, IConnectionStorageService connectionStorageService,
            SqlWizardOptions options, SensitiveInfoSavingBehavior databaseCredentialsSavingBehavior) : base(view) {
            this.connectionStorageService = connectionStorageService;
            this.options = options;
        }
        bool AllowNewConnection { get { return (options & SqlWizardOptions.DisableNewConnections) == 0; } }
        public void Begin() { View.Initialize(connectionStorageService.GetConnections(), AllowNewConnection); }
        // The stored connection the user picked; none while a new connection is chosen.
        protected SqlDataConnection DataConnection {
            get {
                if(View.ShouldCreateNewConnection && AllowNewConnection)
                    return null;
                return connectionStorageService.GetConnections().FirstOrDefault(c => c.Name == View.ExistingConnectionName);
            }
        }
        public override Type GetNextPageType() {
            return View.ShouldCreateNewConnection && AllowNewConnection ? typeof(ConnectionPropertiesPage<TModel>) : ConfigureQueryPageType;
        }
        public override bool MoveNextEnabled { get { return DataConnection != null || View.ShouldCreateNewConnection && AllowNewConnection; } }
    }

    public class ConnectionPropertiesPage<TModel> : WizardPageBase<IConnectionPropertiesPageView, TModel> where TModel : IDataSourceModel {
        readonly IConnectionStorageService connectionStorageService;
        readonly SqlWizardOptions options;
        /// <summary>
        /// As in ChooseConnectionPage, this stub drops context and
        /// databaseCredentialsSavingBehavior, so whether credentials are saved with a new
        /// connection is never decided here.
        /// </summary>
        public ConnectionPropertiesPage(IConnectionPropertiesPageView view, IWizardRunnerContext context, IConnectionStorageService connectionStorageService,
            SqlWizardOptions options, SensitiveInfoSavingBehavior databaseCredentialsSavingBehavior, List<ProviderLookupItem> dataProviders) : base(view) {
            this.connectionStorageService = connectionStorageService;
            this.options = options;
            DataProviders = dataProviders;
        }
        public List<ProviderLookupItem> DataProviders { get; private set; }
        // A new connection is offered for saving when the storage can keep it; otherwise the queries come next.
        public override Type GetNextPageType() {
            return connectionStorageService != null && connectionStorageService.CanSaveConnection ? typeof(SaveConnectionPage<TModel>) : ConfigureQueryPageType;
        }
        public override bool MoveNextEnabled { get { return View.GetConnectionParameters() != null; } }
    }
}

namespace DevExpress.DataAccess.UI.Wizard.Views {
    static class NamespaceHolder { }
}
