// Stand-in for the DevExpress data source and report wizard control and client (Xpf.DataAccess.DataSourceWizard,
// DataAccess.Wizard, XtraReports.Wizards), written from 002's ReportWizardControl and XtraReportWizardClientHelper.
// The control runs no pages here (WPF does not run); it keeps the settings, services and model the callers set.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.WizardFramework;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Entity.ProjectModel;
using DevExpress.Utils.IoC;
using DevExpress.Xpf.DataAccess.DataSourceWizard;

namespace DevExpress.Data.WizardFramework {
    public class Wizard<TModel> {
        readonly TModel model;
        public Wizard(TModel model) { this.model = model; }
        public TModel GetResultModel() { return model; }
    }
}

namespace DevExpress.Entity.ProjectModel {
    public partial interface ISolutionTypesProvider { }
}

namespace DevExpress.DataAccess.Excel {
    public class ExcelSchemaProvider { }
}

namespace DevExpress.DataAccess.Native {
    public class RuntimeConnectionStringsProvider { }
}

namespace DevExpress.DataAccess.Native.Json {
    public static class JsonLoaderHelper {
        // JSON sources need a JSON library beside the designer; none is loaded here.
        public static bool TryLoadDependency(bool throwOnError) {
            if(throwOnError)
                throw new InvalidOperationException("No JSON library is available.");
            return false;
        }
    }
}

namespace DevExpress.DataAccess.Wizard {
    public enum OperationMode { Both, DataOnly, SchemaOnly }
    [Flags]
    public enum EFWizardOptions { None = 0, DisableStoredProcedures = 1, AlwaysShowConnectionPage = 2 }
}

namespace DevExpress.DataAccess.Wizard.Native {
    static class NamespaceHolder { }
}

namespace DevExpress.DataAccess.Wizard.Native.Selection {
    static class NamespaceHolder { }
}

namespace DevExpress.DataAccess.Wizard.Services {
    public interface IParameterService {
        bool CanCreateParameters { get; }
        string AddParameterString { get; }
        string CreateParameterString { get; }
        DevExpress.Data.IParameter CreateParameter(Type type);
        IEnumerable<DevExpress.Data.IParameter> Parameters { get; }
        void AddParameter(DevExpress.Data.IParameter parameter);
    }
    // The default connection storage: the connections saved during this run of the program.
    public class ConnectionStorageService : IConnectionStorageService {
        /// <summary>
        /// Connections saved here last only while the process runs. DevExpress's connection storage
        /// writes them to the application's configuration file.
        /// </summary>
        static readonly List<DevExpress.DataAccess.Sql.SqlDataConnection> saved = new List<DevExpress.DataAccess.Sql.SqlDataConnection>();
        public bool CanSaveConnection { get { return true; } }
        public bool Contains(string connectionName) { lock(saved) return saved.Exists(c => c.Name == connectionName); }
        public IEnumerable<DevExpress.DataAccess.Sql.SqlDataConnection> GetConnections() { lock(saved) return saved.ToArray(); }
        public void SaveConnection(string connectionName, IDataConnection connection, bool saveCredentials) {
            var sql = connection as DevExpress.DataAccess.Sql.SqlDataConnection;
            if(sql == null)
                return;
            var parameters = sql.ConnectionParameters;
            var ms = parameters as DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters;
            if(!saveCredentials && ms != null)
                parameters = new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters { ServerName = ms.ServerName, DatabaseName = ms.DatabaseName, AuthorizationType = ms.AuthorizationType, UserName = ms.UserName };
            lock(saved) {
                saved.RemoveAll(c => c.Name == connectionName);
                saved.Add(new DevExpress.DataAccess.Sql.SqlDataConnection(connectionName, parameters));
            }
        }
    }
    public class CustomQueryValidator : ICustomQueryValidator {
        // A custom query is valid when custom SQL is allowed and the text is a SELECT.
        public bool Validate(DevExpress.DataAccess.ConnectionParameters.DataConnectionParametersBase connectionParameters, string sql, ref string message) {
            // This stub checks only that the text starts with SELECT. DevExpress's default
            // validator rejects any custom query that is not made of SELECT statements alone.
            var ok = DevExpress.DataAccess.Sql.SqlDataSource.AllowCustomSqlQueries && sql != null && sql.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase);
            if(!ok)
                message = "Only SELECT queries are allowed.";
            return ok;
        }
    }
}

namespace DevExpress.DataAccess.Wizard.Services.Implementation.Native {
    static class NamespaceHolder { }
}

namespace DevExpress.DataAccess.UI.Wizard {
    public partial class SqlWizardSettings {
        public bool EnableCustomSql { get; set; }
        public bool MultiQueryWizard { get; set; }
        public bool LegacyMasterDetailEditor { get; set; }
        public bool QueryBuilderDiagramView { get; set; }
        public bool QueryBuilderLight { get; set; }
        public SqlWizardOptions ToSqlWizardOptions() {
            var options = SqlWizardOptions.None;
            if(EnableCustomSql) options |= SqlWizardOptions.EnableCustomSql;
            if(QueryBuilderLight) options |= SqlWizardOptions.QueryBuilderLight;
            if(QueryBuilderDiagramView) options |= SqlWizardOptions.QueryBuilderDiagramView;
            return options;
        }
    }
    public class EFWizardSettings {
        public bool ShowStoredProcedures { get; set; } = true;
        public EFWizardOptions ToEFWizardOptions() { return ShowStoredProcedures ? EFWizardOptions.None : EFWizardOptions.DisableStoredProcedures; }
    }
    public class DataSourceWizardSettings {
        public SqlWizardSettings SqlWizardSettings { get; } = new SqlWizardSettings();
        public EFWizardSettings EFWizardSettings { get; } = new EFWizardSettings();
    }
}

namespace DevExpress.Xpf.DataAccess.DataSourceWizard.Native {
    // The data source wizard's client when it edits a report's data source: the report's extra source types.
    public class ReportDataSourceWizardClient<TModel> : DataSourceWizardUIClient<TModel> where TModel : IDataSourceModel {
        public ReportDataSourceWizardClient(IConnectionStorageService connectionStorageService, IParameterService parameterService, ISolutionTypesProvider solutionTypesProvider,
            RuntimeConnectionStringsProvider connectionStringsProvider, object dbSchemaProviderEx, object dataSourceNameCreationService, object customQueryValidatorFactory,
            OperationMode operationMode, DataSourceWizardSettings settings, object propertyGridServices, DevExpress.DataAccess.Excel.ExcelSchemaProvider excelSchemaProvider,
            DataSourceTypes dataSourceTypes, ICustomQueryValidator customQueryValidator, object repositoryItemsProvider)
            : base(connectionStorageService, parameterService, solutionTypesProvider, connectionStringsProvider, dbSchemaProviderEx, dataSourceNameCreationService,
                customQueryValidatorFactory, operationMode, settings, propertyGridServices, excelSchemaProvider, dataSourceTypes, customQueryValidator) { }
    }
    // A parameter service with no parameters, for wizards run outside a report.
    public class FakeParameterService : IParameterService {
        public bool CanCreateParameters { get { return false; } }
        public string AddParameterString { get { return null; } }
        public string CreateParameterString { get { return null; } }
        public DevExpress.Data.IParameter CreateParameter(Type type) { throw new NotSupportedException("Parameters can't be created here."); }
        public IEnumerable<DevExpress.Data.IParameter> Parameters { get { return new DevExpress.Data.IParameter[0]; } }
        public void AddParameter(DevExpress.Data.IParameter parameter) { throw new NotSupportedException("Parameters can't be added here."); }
    }
    public static class DataSourceWizardClientHelper {
        public static ISolutionTypesProvider GetSolutionTypesProvider() { return null; }
    }
}

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    public class WizardUIPageFactory<TModel> { }
    // The data source wizard's client: the services and options its pages work with.
    public class DataSourceWizardUIClient<TModel> where TModel : IDataSourceModel {
        public DataSourceWizardUIClient(IConnectionStorageService connectionStorageService, IParameterService parameterService, ISolutionTypesProvider solutionTypesProvider,
            RuntimeConnectionStringsProvider connectionStringsProvider, object dbSchemaProviderEx, object dataSourceNameCreationService, object customQueryValidatorFactory,
            OperationMode operationMode, DataSourceWizardSettings settings, object propertyGridServices, DevExpress.DataAccess.Excel.ExcelSchemaProvider excelSchemaProvider,
            DataSourceTypes dataSourceTypes, ICustomQueryValidator customQueryValidator) {
            ConnectionStorageService = connectionStorageService;
            ParameterService = parameterService;
            DataSourceTypes = dataSourceTypes;
            CustomQueryValidator = customQueryValidator;
        }
        public IConnectionStorageService ConnectionStorageService { get; private set; }
        public IParameterService ParameterService { get; private set; }
        public DataSourceTypes DataSourceTypes { get; private set; }
        public ICustomQueryValidator CustomQueryValidator { get; private set; }
        public SqlWizardOptions Options { get; set; }
        public EFWizardOptions EFOptions { get; set; }
    }
    // The data source wizard control: it makes its client from its settings and services.
    public abstract class DataSourceWizardControl : DataSourceWizardControlBase {
        protected abstract DataSourceWizardUIClient<IDataSourceModel> CreateDefaultClient();
        protected override void OnWizardCompleted(Wizard<IDataSourceModel> wizard) { }
    }
    public class DataSourceWizardPageTemplateSelector : DataTemplateSelector { }
    // Hosts a data source wizard: its start page, settings and services, and the model it edits.
    public abstract class DataSourceWizardControlBase : Control {
        public static readonly DependencyProperty StartPageProperty = DependencyProperty.Register("StartPage", typeof(Type), typeof(DataSourceWizardControlBase));
        public Type StartPage {
            get { return (Type)GetValue(StartPageProperty); }
            set { SetValue(StartPageProperty, value); }
        }
        public IEnumerable<EntryBase> ServicesRegistry { get; set; } = new List<EntryBase>();
        public DataSourceWizardSettings DataSourceWizardSettings { get; set; }
        public IParameterService ParameterService { get; set; }
        protected abstract IDataSourceModel CreateDefaultWizardModel();
        protected virtual IDataSourceModel DataSourceModelBase { get { return null; } }
        internal virtual bool ShouldMoveToTheEndOfHistory { get { return true; } }
        protected virtual void RegisterDependencies(ViewModelSourceIntegrityContainer container) {
            container.RegisterInstance(DataSourceWizardSettings ?? new DataSourceWizardSettings());
        }
        protected virtual WizardUIPageFactory<IDataSourceModel> CreateWizardPageFactory() { return new WizardUIPageFactory<IDataSourceModel>(); }
        protected abstract void OnWizardCompleted(Wizard<IDataSourceModel> wizard);
    }
}

namespace DevExpress.XtraReports.Wizards {
    using DevExpress.DataAccess.Excel;
    public class XtraReportWizardClient<TModel> where TModel : XtraReportModel {
        readonly IParameterService parameterService;
        readonly DataSourceTypes dataSourceTypes;
        public XtraReportWizardClient(IConnectionStorageService connectionStorageService, IParameterService parameterService, ISolutionTypesProvider solutionTypesProvider,
            RuntimeConnectionStringsProvider connectionStringsProvider, object dbSchemaProviderEx, object dataSourceNameCreationService, object customQueryValidatorFactory,
            OperationMode operationMode, DataSourceWizardSettings settings, object propertyGridServices, ExcelSchemaProvider excelSchemaProvider, DataSourceTypes dataSourceTypes,
            ICustomQueryValidator customQueryValidator) {
            ConnectionStorageService = connectionStorageService;
            this.parameterService = parameterService;
            this.dataSourceTypes = dataSourceTypes;
            CustomQueryValidator = customQueryValidator;
        }
        public IConnectionStorageService ConnectionStorageService { get; private set; }
        public ICustomQueryValidator CustomQueryValidator { get; private set; }
        public SqlWizardOptions Options { get; set; }
        public EFWizardOptions EFOptions { get; set; }
        public void RegisterDependencies(ViewModelSourceIntegrityContainer container) {
            container.RegisterInstance(Options);
            container.RegisterInstance(EFOptions);
            if(parameterService != null)
                container.RegisterInstance(parameterService);
            if(dataSourceTypes != null)
                container.RegisterInstance(dataSourceTypes);
            if(CustomQueryValidator != null)
                container.RegisterInstance(CustomQueryValidator);
        }
    }
}

namespace DevExpress.XtraReports.Wizards.Authoring {
    static class NamespaceHolder { }
}

namespace DevExpress.Utils.Native {
    static class NamespaceHolder { }
}

namespace DevExpress.XtraEditors {
    static class NamespaceHolder { }
}

namespace DevExpress.Mvvm {
    public static class ViewModelBaseExtensions { }
}
