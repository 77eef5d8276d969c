/*
 * Hosts the dialog that edits one SqlQuery of a report's SqlDataSource. Once initialized, it
 * validates and opens the query's connection. It then swaps the designer's data source wizard
 * customization service, so the embedded wizard starts on the query configuration page with the
 * existing query preloaded. When the wizard finishes, the edited query replaces the old one at the
 * same position in the data source's Queries, inside a diagram transaction, and closing the window
 * commits or rolls back that transaction by its dialog result. A second class builds a services
 * registry whose wizard customization service uses the same start page and callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Data.Utils;
using DevExpress.DataAccess;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Native.Web.Configuration;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.UI.Native.Excel;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SqlQueryUITypeEditor : Control {
        public static readonly DependencyProperty ReportModelProperty;
        public static readonly DependencyProperty SqlQueryProperty;
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty DataSourceWizardTemplateProperty;
        public static readonly DependencyProperty ParameterServiceProperty;
        static readonly DependencyPropertyKey ParameterServicePropertyKey;
        public static readonly DependencyProperty ServicesRegistryProperty;
        static readonly DependencyPropertyKey ServicesRegistryPropertyKey;
        public static readonly DependencyProperty DataSourceWizardSettingsProperty;
        static readonly DependencyPropertyKey DataSourceWizardSettingsPropertyKey;
        public static readonly DependencyProperty EditorProperty;
        static readonly DependencyPropertyKey EditorPropertyKey;
        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        /// <summary>
        /// Filled in by RegisterServiceTemplateProperty; DoWithMessageBoxService and
        /// DoWithSplashScreenService pass their action through these accessors to reach the service
        /// built from the matching template property.
        /// </summary>
        static readonly Action<SqlQueryUITypeEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;
        public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
        static readonly Action<SqlQueryUITypeEditor, Action<ISplashScreenService>> splashScreenServiceAccessor;
        static SqlQueryUITypeEditor() {
            // Editor is registered as an attached read-only property with
            // FrameworkPropertyMetadataOptions.Inherits, so a value set on the editor flows down
            // to its descendants.
            var registrator = DependencyPropertyRegistrator<SqlQueryUITypeEditor>
                .New()
                .Register(d => d.ReportModel, out ReportModelProperty)
                .Register(d => d.SqlQuery, out SqlQueryProperty)
                .Register(d => d.DataSourceWizardTemplate, out DataSourceWizardTemplateProperty)
                .RegisterReadOnly(d => d.ParameterService, out ParameterServicePropertyKey, out ParameterServiceProperty)
                .RegisterReadOnly(d => d.ServicesRegistry, out ServicesRegistryPropertyKey, out ServicesRegistryProperty)
                .RegisterReadOnly(d => d.DataSourceWizardSettings, out DataSourceWizardSettingsPropertyKey, out DataSourceWizardSettingsProperty)
                .RegisterAttachedReadOnly<DependencyObject, SqlQueryUITypeEditor>(d => GetEditor(d), out EditorPropertyKey, out EditorProperty, null, FrameworkPropertyMetadataOptions.Inherits);
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(registrator, d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor);
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(registrator, d => d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty, out splashScreenServiceAccessor);
            registrator.OverrideDefaultStyleKey();
        }

        public SqlQueryUITypeEditor() {
            // Stores the editor in its own inherited Editor property, so elements inside its
            // template can find it through GetEditor.
            SetEditor(this, this);
        	currentWindowService = new CurrentWindowService();
        }
        /// <summary>
        /// Created in ConfigureEditor; its Transaction is shared by the ParameterServiceWrapper and
        /// OnWizardFinished, and CommitChanges ends it.
        /// </summary>
        WrappedExecuteHelper executeHelper;
        ContentPresenter dataSourceWizardContentControl;
        readonly CurrentWindowService currentWindowService;
        public static SqlQueryUITypeEditor GetEditor(DependencyObject obj) {
            return (SqlQueryUITypeEditor)obj.GetValue(EditorProperty);
        }
        internal static void SetEditor(DependencyObject obj, SqlQueryUITypeEditor value) {
            obj.SetValue(EditorPropertyKey, value);
        }

        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        public SqlQuery SqlQuery {
            get { return (SqlQuery)GetValue(SqlQueryProperty); }
            set { SetValue(SqlQueryProperty, value); }
        }
        public DataTemplate DataSourceWizardTemplate {
            get { return (DataTemplate)GetValue(DataSourceWizardTemplateProperty); }
            set { SetValue(DataSourceWizardTemplateProperty, value); }
        }
        public IParameterService ParameterService {
            get { return (IParameterService)GetValue(ParameterServiceProperty); }
            private set { SetValue(ParameterServicePropertyKey, value); }
        }
        public ObservableCollection<EntryBase> ServicesRegistry {
            get { return (ObservableCollection<EntryBase>)GetValue(ServicesRegistryProperty); }
            private set { SetValue(ServicesRegistryPropertyKey, value); }
        }
        public DataSourceWizardSettings DataSourceWizardSettings {
            get { return (DataSourceWizardSettings)GetValue(DataSourceWizardSettingsProperty); }
            private set { SetValue(DataSourceWizardSettingsPropertyKey, value); }
        }
        public SqlQueryUITypeEditor Editor {
            get { return (SqlQueryUITypeEditor)GetValue(EditorProperty); }
            private set { SetValue(EditorPropertyKey, value); }
        }
        protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, action);
        }
        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }
        protected void DoWithSplashScreenService(Action<ISplashScreenService> action) {
            splashScreenServiceAccessor(this, action);
        }
        public DataTemplate SplashScreenServiceTemplate {
            get { return (DataTemplate)GetValue(SplashScreenServiceTemplateProperty); }
            set { SetValue(SplashScreenServiceTemplateProperty, value); }
        }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
        	// Closing the host window runs CommitChanges, which keeps or discards everything done
        	// in the transaction.
        	currentWindowService.ClosingCommand = DelegateCommandFactory.Create(CommitChanges);
            Interaction.GetBehaviors(this).Add(currentWindowService);
            // ConfigureEditor writes the wizard into this part, so the control template must
            // contain an element named PART_DataSourceWizardContentControl.
            dataSourceWizardContentControl = (ContentPresenter)GetTemplateChild("PART_DataSourceWizardContentControl");
        }
        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            // Deferred through the dispatcher so it runs after initialization has finished;
            // ConfigureEditor reads dataSourceWizardContentControl, which only OnApplyTemplate
            // assigns.
            Dispatcher.BeginInvoke(new Action(ConfigureEditor));
        }
        void ConfigureEditor() {
            // Without both inputs nothing is configured: no transaction is started and no wizard
            // content is shown.
            if(ReportModel == null || SqlQuery == null)
                return;
            // Starts the transaction against the report's diagram that every later change in this
            // dialog is recorded in.
            executeHelper = ExecuteWithSelectionRestoreHelper.Create(ReportModel.Diagram, false, null, null);
            var isValid = true;
            // isValid starts as true, so it only turns false if this callback runs and the
            // validator returns null.
            DoWithMessageBoxService(dialog => isValid = SlqDataSourceConnectionValidator.ValidateConnection(SqlQuery.DataSource, dialog) != null);
            var exceptionHandler = new ExceptionHandler(DoWithMessageBoxService, null);
            var waitFormActivator = new WaitFormActivator(DoWithSplashScreenService);
            // A failed validation closes the dialog before any connection is opened or any service
            // is replaced.
            if(!isValid) {
                currentWindowService.ActualWindow.Close();
                return;
            }
            var parametersService = SqlQuery.DataSource.GetService<IDataConnectionParametersService>();
            // A failed open, reported through the exception handler and run with the wait form,
            // also closes the dialog.
            if(!ConnectionHelper.OpenConnection(SqlQuery.DataSource.Connection, exceptionHandler, waitFormActivator, parametersService))
                isValid = false;
            if(!isValid) {
                currentWindowService.ActualWindow.Close();
                return;
            }
            // Parameter edits made from the wizard go through the report model within the same
            // transaction as the query change.
            ParameterService = new ParameterServiceWrapper(ReportModel, executeHelper.Transaction);
            // Replaces the data source customization service so the wizard starts on
            // ConfigureQueryPage, gets its model from CustomizeModel and reports completion to
            // OnWizardFinished instead of creating a new data source.
            var servicesRegistry = ReportDesigner.GetDesigner(ReportModel).ServicesRegistry.ReplaceDataSourceCustomizationService(oldService => new DataSourceEditorWizardCustomizationService(oldService, typeof(ConfigureQueryPage<IDataSourceModel>), CustomizeModel, OnWizardFinished));
            ServicesRegistry = new ObservableCollection<EntryBase>(servicesRegistry.OptionallyReplaceDBSchemaProviderInstance());
            // Uses the designer's wizard settings; only when that lookup yields null does it fall
            // back to settings that disable custom SQL and offer every SQL provider except ODBC.
            DataSourceWizardSettings = ReportDesigner.GetDesigner(ReportModel).Return(x => x.DataSourceWizardSettings, () => new DataSourceWizardSettings {
                SqlWizardSettings = {
                    EnableCustomSql = false,
                    AvailableDataProviders = SqlDataProviders.All &~ SqlDataProviders.ODBC
                }
            });
            // Builds the wizard from DataSourceWizardTemplate last, after ParameterService,
            // ServicesRegistry and DataSourceWizardSettings are set.
            dataSourceWizardContentControl.Content = XamlTemplateHelper.CreateObjectFromTemplate<DataSourceWizardControl>(DataSourceWizardTemplate);
        }
        /// <summary>
        /// Preloads the wizard model with the edited query's connection name, connection, schema
        /// and query, so the wizard opens on the existing query.
        /// </summary>
        void CustomizeModel(IDataSourceModel model) {
            var sqlDataSource = SqlQuery.DataSource;
            ISqlDataSourceModel sqlModel = model;
            sqlModel.ConnectionName = sqlDataSource.ConnectionName;
            sqlModel.DataConnection = sqlDataSource.Connection;
            // Uses the registered schema provider when ServicesRegistry has one, otherwise a new
            // DBSchemaProviderEx.
            var schemaProvider = ServicesRegistry.GetInstance<IDBSchemaProviderEx>() ?? new DBSchemaProviderEx();
			// Loads the schema for this data source and query, with a wait form during loading and
			// errors shown through the message box service.
			sqlModel.DataSchema = DBSchemaLoader.Load(SqlQuery.DataSource, SqlQuery, schemaProvider, new WaitFormActivator(DoWithSplashScreenService), new ExceptionHandler(DoWithMessageBoxService, null));
			sqlModel.Query = SqlQuery;
        }
        /// <summary>
        /// Writes the wizard's result back into the original data source as transaction steps, so
        /// CommitChanges can keep or drop them.
        /// </summary>
        void OnWizardFinished(IDataSourceModel dataSourceModel) {
            var originalDataSource = SqlQuery.DataSource;
            var dataSourceDiagramItem = ReportModel.Factory.GetModel(originalDataSource);
            IAddRemoveActions addRemoveActions = new AddRemoveActions();
            // Resolves the Queries list of the data source's diagram item, so the remove and
            // insert actions address that list through the transaction.
            var queryFinder = new CompositeFinder<IDiagramItem, IList<SqlQuery>>(dataSourceDiagramItem.GetFinder(), x => ((SqlDataSourceDiagramItem)x).XRObject.Queries);
            var queryIndex = GetQueryIndex(originalDataSource);
            var query = ((ISqlDataSourceModel)dataSourceModel).Query;
            // Keeps the old name, so the query stays findable by GetQueryIndex and matches the
            // result schema part written below.
            query.Name = SqlQuery.Name;
            // Remove then insert at the same index keeps the query's position; for queries A, B, C
            // with B edited, index 1 is removed and the new B is inserted at 1.
            addRemoveActions.RemoveItem(executeHelper.Transaction, queryFinder, queryIndex);
            addRemoveActions.InsertItem(executeHelper.Transaction, queryFinder, query, queryIndex);
            // Stores the wizard's schema for this query name on the data source.
            originalDataSource.SetResultSchemaPart(SqlQuery.Name, dataSourceModel.DataSchema);
            // Raises a component-changed notification for the data source's Queries property, so
            // the designer host sees the edit.
            ReportModel.DesignerHost.ChangeService.OnComponentChanged((object)SqlQuery.DataSource, PropertyDescriptorHelper.GetProperty<SqlDataSource, SqlQueryCollection>(x => x.Queries), null, null);
        }
        /// <summary>
        /// Matches by name in list order and returns the first hit; for Queries named A, B, C and
        /// SqlQuery.Name B it returns 1, and with no match it throws InvalidOperationException.
        /// </summary>
        int GetQueryIndex(SqlDataSource originalDataSource) {
            for(var i = 0; i < originalDataSource.Queries.Count; i++)
                if(SqlQuery.Name == originalDataSource.Queries[i].Name)
                    return i;
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Only an explicit DialogResult of true commits; false or null rolls back.
        /// </summary>
        void CommitChanges() {
            if(currentWindowService.ActualWindow.DialogResult == true)
                executeHelper.Commit();
            else
                executeHelper.Rollback();
        }
    }

    /// <summary>
    /// Wizard customization service that starts the data source wizard on a given page, lets a
    /// callback fill its model and hands the finished model to another callback instead of creating
    /// a data source or report.
    /// </summary>
    class SqlQueryEditorWizardCustomizationService : IWizardCustomizationService, IDataSourceWizardCustomizationService {
        readonly Type startPage;
        readonly Action<IDataSourceModel> customizeModel;
        readonly Action<IDataSourceModel> onWizardFinished;
        /// <summary>
        /// Returns a new collection, so the passed registry is left as it was.
        /// </summary>
        public static ObservableCollection<EntryBase> ReplaceCustomizationService(IEnumerable<EntryBase> servicesRegistry, Action<IDataSourceModel> customizeModel, Action<IDataSourceModel> onWizardFinished) {
            var resultRegistry = new ObservableCollection<EntryBase>(servicesRegistry);
            // Only the first registration whose service type is assignable to
            // IDataSourceWizardCustomizationService is removed; any further ones stay.
            var oldRegistration = servicesRegistry.FirstOrDefault(x => typeof(IDataSourceWizardCustomizationService).IsAssignableFrom(x.ServiceType));
            if(oldRegistration != null)
                resultRegistry.Remove(oldRegistration);
            var newService = new SqlQueryEditorWizardCustomizationService(typeof(ConfigureQueryPage<IDataSourceModel>), customizeModel, onWizardFinished);
            // The new service is registered under IWizardCustomizationService.
            resultRegistry.Add(new InstanceEntry {
                ServiceType = typeof(IWizardCustomizationService),
                Instance = newService
            });
            return resultRegistry;
        }
        public SqlQueryEditorWizardCustomizationService(Type startPage, Action<IDataSourceModel> customizeModel, Action<IDataSourceModel> onWizardFinished) {
            Guard.ArgumentNotNull(startPage, "startPage");
            Guard.ArgumentNotNull(customizeModel, "model");
            this.startPage = startPage;
            this.customizeModel = customizeModel;
            this.onWizardFinished = onWizardFinished;
        }
        /// <summary>
        /// Sets the start page before calling the model callback.
        /// </summary>
        void IDataSourceWizardCustomizationService.CustomizeDataSourceWizard(DataSourceWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container) {
            customization.StartPage = startPage;
            customizeModel(customization.Model);
        }
        /// <summary>
        /// Report wizard customization does nothing here.
        /// </summary>
        void IWizardCustomizationService.CustomizeReportWizard(ReportWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container) {
        }
        /// <summary>
        /// Reports success with a null data source and data member; the finished model goes to
        /// onWizardFinished, skipped by Do when that callback is null.
        /// </summary>
        bool IDataSourceWizardCustomizationService.TryCreateDataSource(IDataSourceModel model, out object dataSource, out string dataMember) {
            dataSource = null;
            dataMember = null;
            onWizardFinished.Do(x => x(model));
            return true;
        }
        /// <summary>
        /// Always reports failure with no report, so this service never creates a report.
        /// </summary>
        bool IWizardCustomizationService.TryCreateReport(XtraReportModel model, out DevExpress.XtraReports.UI.XtraReport report) {
            report = null;
            return false;
        }
    }
}
