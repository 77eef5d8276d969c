/*
 * Hosts the report designer's collection editor for the queries of the selected SqlDataSource, in
 * a grid inside a dialog window. On load it checks and opens the data source connection, and it
 * closes the window if either step fails. New and edited queries come from a query wizard dialog
 * built by CreateViewModel. Grid adds and removes go through undoable transaction steps that
 * rebuild the result schema and refresh the report's data sources. Renames update the schema and
 * relations under the old name. The report model, data source and services registry are cached in
 * OnReportModelChanged and read by later calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Utils.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SqlQueryCollectionUITypeEditor : ReportDesignerSingleSelectionCollectionEditor {
        public static readonly DependencyProperty DataSourceWizardServiceTemplateProperty;
        /// <summary>
        /// Set by the static constructor's registration; DoWithDataSourceWizardService passes its
        /// action through this accessor with the current editor.
        /// </summary>
        static readonly Action<SqlQueryCollectionUITypeEditor, Action<IDialogService>> dataSourceWizardServiceAccessor;

        public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
        static readonly Action<SqlQueryCollectionUITypeEditor, Action<ISplashScreenService>> splashScreenServiceAccessor;

        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        static readonly Action<SqlQueryCollectionUITypeEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;

        readonly IWaitFormActivator waitFormActivator;
        readonly IExceptionHandler exceptionHandler;
        readonly ICommand editQueryCommand;
        readonly ICommand validateQueryNameCommand;

        string title;
        SqlDataSource dataSource;
        ReportDesignerParameterService reportDesignerParameterService;
        ObservableCollection<EntryBase> ServicesRegistry { get; set; }
        readonly IAddRemoveActions addRemoveActions;

        static SqlQueryCollectionUITypeEditor() {
            DependencyPropertyRegistrator<SqlQueryCollectionUITypeEditor>.New()
                .RegisterServiceTemplateProperty(d => d.DataSourceWizardServiceTemplate, out DataSourceWizardServiceTemplateProperty, out dataSourceWizardServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty, out splashScreenServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor)
                .OverrideDefaultStyleKey();
        }

        public SqlQueryCollectionUITypeEditor() {
            waitFormActivator = new WaitFormActivator(DoWithSplashScreenService);
            exceptionHandler = new ExceptionHandler(DoWithMessageBoxService, null);
            editQueryCommand = DelegateCommandFactory.Create(EditQuery);
            validateQueryNameCommand = DelegateCommandFactory.Create<GridCellValidationEventArgs>(ValidateQueryName);
            // Both values are read through lambdas, so each add or remove uses the ReportModel and
            // selected data source current at that moment rather than at construction.
            addRemoveActions = new SqlQueriesAddRemoveActions(() => ReportModel, () => (SqlDataSource)ReportModel.SelectedModel.XRObject);
            Loaded += OnLoaded;
        }

        public ICommand EditQueryCommand {
            get { return editQueryCommand; }
        }

        public ICommand ValidateQueryNameCommand {
            get { return validateQueryNameCommand; }
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            GridControl grid = (GridControl)GetTemplateChild("gridControl");
            var controller = (DevExpress.Data.BaseGridController)grid.DataController;
            // The grid's focused row does not follow its old row object when the data updates;
            // ReplaceSelectedItem sets SelectedItem itself after swapping an item.
            controller.KeepFocusedRowOnUpdate = false;
        }

        void OnLoaded(object sender, RoutedEventArgs e) {
            // Unsubscribing first makes the connection check and window hookup run only once, even
            // if the control is loaded again.
            Loaded -= OnLoaded;
            var parent = Window.GetWindow(this);
            parent.Closing += OnClosing;
            // The wizard dialog title is copied from the Window.Title setter of the dialog style;
            // First throws if that style has no such setter.
            Style style = (Style)FindResource(new ReportDesignerDialogThemeKeysExtension() { ResourceKey = ReportDesignerDialogThemeKeys.DataSourceWizardDialogStyle });
            title = (string)style.With(x => x.Setters.OfType<Setter>()
                .First(s => s.Property == Window.TitleProperty).Value);
            // If the connection check returns null or the connection cannot be opened, the
            // editor's own window is closed straight away, so no query can be edited without a
            // live connection.
            if(SlqDataSourceConnectionValidator.ValidateConnection(dataSource, new MessageBoxAccessor(DoWithMessageBoxService)) == null
                || !ConnectionHelper.OpenConnection(dataSource.Connection, exceptionHandler, waitFormActivator, (IDataConnectionParametersService)dataSource.GetService(typeof(IDataConnectionParametersService)))) {
                var windowService = Interaction.GetBehaviors(this).OfType<CurrentWindowService>().First();
                windowService.ActualWindow.Close();
            }
        }
        protected void DoWithDataSourceWizardService(Action<IDialogService> action) {
            dataSourceWizardServiceAccessor(this, action);
        }
        public DataTemplate DataSourceWizardServiceTemplate {
            get { return (DataTemplate)GetValue(DataSourceWizardServiceTemplateProperty); }
            set { SetValue(DataSourceWizardServiceTemplateProperty, value); }
        }
        protected void DoWithSplashScreenService(Action<ISplashScreenService> action) {
            splashScreenServiceAccessor(this, action);
        }
        public DataTemplate SplashScreenServiceTemplate {
            get { return (DataTemplate)GetValue(SplashScreenServiceTemplateProperty); }
            set { SetValue(SplashScreenServiceTemplateProperty, value); }
        }
        protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, action);
        }
        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }

        /// <summary>
        /// Caches what the query wizard needs. The services registry is a copy of the designer's
        /// registry in which the customization service is replaced so the wizard opens at
        /// ConfigureQueryPage.
        /// </summary>
        protected override void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
            base.OnReportModelChanged(e);
            if(ReportModel != null) {
                dataSource = (SqlDataSource)ReportModel.SelectedModel.XRObject;
                reportDesignerParameterService = new ReportDesignerParameterService(ReportModel);
                ServicesRegistry = new ObservableCollection<EntryBase>(ReportDesigner.GetDesigner(ReportModel)
                    .With(x => x.ServicesRegistry).ReplaceDataSourceCustomizationService(x => new DataSourceEditorWizardCustomizationService(x, typeof(ConfigureQueryPage<IDataSourceModel>), null, null))
                    .OptionallyReplaceDBSchemaProviderInstance());
            } else {
                // With no report model, the cached state is cleared, so methods that read
                // dataSource would fail until a model is set again.
                dataSource = null;
                reportDesignerParameterService = null;
                ServicesRegistry = null;
            }
        }
        public override IAddRemoveActions AddRemoveActions { get { return addRemoveActions; } }
        /// <summary>
        /// The grid's add request must carry no item; the query is built by the wizard instead, and
        /// nothing is added if the dialog is cancelled.
        /// </summary>
        protected override void AddItem(object item) {
            if(item != null) {
                throw new ArgumentException("Value should be null", "item");
            }
            // The report's PrintingSystem is handed to the data source's
            // IConnectionProviderService replacement before the connection is opened.
            dataSource.OptionalReplaceService<IConnectionProviderService>(ReportModel.XRObject.PrintingSystem);
            // If there is no connection or it fails to open, no wizard is shown and the request
            // ends silently.
            if(dataSource.Connection != null && ConnectionHelper.OpenConnection(dataSource.Connection, exceptionHandler, waitFormActivator, null)) {
                DoWithDataSourceWizardService(dialog => {
                    var viewModel = CreateViewModel();
                    if(dialog.ShowDialog(MessageButton.OKCancel, title, viewModel) == MessageResult.OK) {
                        var query = viewModel.DataSourceModel.Query;
                        // The wizard's query name may clash with an existing query, so it is
                        // replaced with a name unique within dataSource.Queries before insertion.
                        query.Name = dataSource.Queries.GenerateUniqueName(query);
                        base.AddItem(query);
                    }
                });
            }
        }
        /// <summary>
        /// Items are created only through the wizard in AddItem, so a default item factory is
        /// refused.
        /// </summary>
        public override object CreateItem() {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Before the collection change is committed, the designer's change service is told that
        /// Queries changed. Then the report's data sources are refreshed and the result schema is
        /// rebuilt from the new query list.
        /// </summary>
        internal override void BeforeCommitAction() {
            base.BeforeCommitAction();
            ReportModel.DesignerHost.ChangeService.OnComponentChanged(dataSource,
                PropertyDescriptorHelper.GetProperty((SqlDataSource x) => x.Queries), null, null);
            ReportModel.UpdateDataSources();
            dataSource.RebuildResultSchema();
        }
        void EditQuery() {
            // Deferred through the dispatcher, so SelectedItem is checked when the queued call
            // runs, not when the command fires.
            Dispatcher.BeginInvoke(new Action(() => {
                if(SelectedItem == null)
                    return;
                DoWithDataSourceWizardService(dialog => {
                    var query = SelectionModelHelper<IDiagramItem, SqlQuery>.GetUnderlyingItem(SelectedItem);
                    // The original name is saved because the wizard may return a query under
                    // another name; restoring it keeps the schema part and grid row tied to the
                    // same name.
                    string queryName = query.Name;
                    var viewModel = CreateViewModel(query);
                    if(dialog.ShowDialog(MessageButton.OKCancel, title, viewModel) == MessageResult.OK) {
                        ISqlDataSourceModel resultModel = viewModel.DataSourceModel;
                        SqlQuery resultQuery = resultModel.Query;
                        resultQuery.Name = queryName;
                        ReplaceSelectedItem(resultQuery);
                        // The schema loaded by the wizard is stored under the query's name, so the
                        // result schema need not be rebuilt for all queries.
                        dataSource.SetResultSchemaPart(resultQuery.Name, resultModel.DataSchema);
                    }
                });
            }));
        }
        /// <summary>
        /// Runs on grid cell validation and does not reject any value. The comparison is ordinal,
        /// so a case-only change such as Query1 to query1 still counts as a rename of the schema
        /// part and relations.
        /// </summary>
        void ValidateQueryName(GridCellValidationEventArgs args) {
            var query = SelectionModelHelper<IDiagramItem, SqlQuery>.GetUnderlyingItem(SelectedItem);
            string oldName = query.Name;
            string newName = (string)args.Value;
            if(string.Equals(oldName, newName, StringComparison.Ordinal))
                return;
            dataSource.RenameResultSchemaPart(oldName, newName);
            dataSource.UpdateRelations(oldName, newName);
        }
        /// <summary>
        /// With query null the wizard starts on an empty query for AddItem; otherwise it edits the
        /// given query. The DB schema provider comes from the services registry, or a new
        /// DBSchemaProviderEx is used when none is registered.
        /// </summary>
        SqlQueryEditorViewModel CreateViewModel(SqlQuery query = null) {
            IDataSourceModel customConfigurationModel = new DataSourceModel();
            ISqlDataSourceModel resultModel = customConfigurationModel;
            resultModel.ConnectionName = dataSource.ConnectionName;
            resultModel.DataConnection = dataSource.Connection;
            var instance = ServicesRegistry.GetInstance<IDBSchemaProviderEx>() ?? new DBSchemaProviderEx();
            resultModel.DataSchema = DBSchemaLoader.Load(dataSource, query, instance, waitFormActivator, exceptionHandler);
            resultModel.Query = query;
            // With no designer for the report, default wizard settings are used with custom SQL
            // turned off.
            var settings = ReportDesigner.GetDesigner(this.ReportModel)
                .Return(x => x.DataSourceWizardSettings, () =>
                    new DataSourceWizardSettings { SqlWizardSettings = { EnableCustomSql = false } });
            return new SqlQueryEditorViewModel(reportDesignerParameterService, ServicesRegistry, settings, customConfigurationModel);
        }
        /// <summary>
        /// Swaps the selected query in place. If the selection is at index 2, the old item is
        /// removed at 2, the new one is inserted at 2, and the grid's wrapper at 2 is selected
        /// again, because the previous SelectedItem wrapped the removed query.
        /// </summary>
        void ReplaceSelectedItem(SqlQuery item) {
            var list = (EditCollectionHelper.StandaloneCollectionModel<IDiagramItem, XRSqlQueryCollection, SqlQuery>)EditableCollectionModel;
            int index = ((IEnumerable<IMultiModel>)list).IndexOf(SelectedItem);

            list.RemoveAt(index);
            list.Insert(index, item);
            SelectedItem = ((IEnumerable<IMultiModel>)list).ElementAt(index);
        }
        /// <summary>
        /// Unsubscribes and refreshes the report's data sources once when the dialog window starts
        /// closing.
        /// </summary>
        void OnClosing(object sender, System.ComponentModel.CancelEventArgs e) {
            Window.GetWindow(this).Closing -= OnClosing;
            ReportModel.UpdateDataSources();
        }
        /// <summary>
        /// Makes grid add and remove steps undoable. Each step returns the state of its inverse to
        /// the transaction, and both refresh the result schema and the report's data sources after
        /// changing the list.
        /// </summary>
        sealed class SqlQueriesAddRemoveActions : IAddRemoveActions {
            readonly Func<XtraReportDiagramItem> getReportModel;
            readonly Func<SqlDataSource> getSqlDataSource;

            public SqlQueriesAddRemoveActions(Func<XtraReportDiagramItem> getReportModel, Func<SqlDataSource> getSqlDataSource) {
                this.getReportModel = getReportModel;
                this.getSqlDataSource = getSqlDataSource;
            }

            void IAddRemoveActions.RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index) {
                // RemoveItem is the do step and AddItem the undo step, each fed the state returned
                // by the other.
                transaction.Execute(new RemoveItemState<T>(owner, index, getReportModel(), getSqlDataSource()), RemoveItem, AddItem);
            }

            void IAddRemoveActions.InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index) {
                transaction.Execute(new AddItemState<T>(() => item, owner, index, getReportModel(), getSqlDataSource()), AddItem, RemoveItem);
            }

            /// <summary>
            /// The item is stored before removal so the matching undo can insert it again at the
            /// same index.
            /// </summary>
            static AddItemState<T> RemoveItem<T>(RemoveItemState<T> x) {
                var items = x.Owner.FindItem();
                var item = items[x.Index];
                var storedItem = StoreValueHelper.StoreValue(item);
                var r = new AddItemState<T>(storedItem, x.Owner, x.Index, x.ReportModel, x.SqlDataSource);
                // A negative index throws before the list is changed, leaving the list and schema
                // untouched.
                if(r.Index < 0)
                    throw new InvalidOperationException();
                items.RemoveAt(x.Index);
                x.SqlDataSource.RebuildResultSchema();
                x.ReportModel.UpdateDataSources();
                return r;
            }
            /// <summary>
            /// Inserts at the saved index and returns a remove state for that same index, so redo
            /// removes exactly the item just added.
            /// </summary>
            static RemoveItemState<T> AddItem<T>(AddItemState<T> x) {
                var item = x.Item();
                var items = x.Owner.FindItem();
                items.Insert(x.Index, item);
                x.SqlDataSource.RebuildResultSchema();
                x.ReportModel.UpdateDataSources();
                return new RemoveItemState<T>(x.Owner, x.Index, x.ReportModel, x.SqlDataSource);
            }
            /// <summary>
            /// Item is a delegate so one state type can replay either the item given at insertion
            /// or a value stored at removal.
            /// </summary>
            sealed class AddItemState<T> {
                public readonly Func<T> Item;
                public readonly IItemFinder<IList<T>> Owner;
                public readonly int Index;
                public readonly XtraReportDiagramItem ReportModel;
                public readonly SqlDataSource SqlDataSource;
                public AddItemState(Func<T> item, IItemFinder<IList<T>> owner, int index, XtraReportDiagramItem reportModel, SqlDataSource sqlDataSource) {
                    Item = item;
                    Owner = owner;
                    Index = index;
                    ReportModel = reportModel;
                    SqlDataSource = sqlDataSource;
                }
            }
            sealed class RemoveItemState<T> {
                public readonly IItemFinder<IList<T>> Owner;
                public readonly int Index;
                public readonly XtraReportDiagramItem ReportModel;
                public readonly SqlDataSource SqlDataSource;
                public RemoveItemState(IItemFinder<IList<T>> owner, int index, XtraReportDiagramItem reportModel, SqlDataSource sqlDataSource) {
                    Owner = owner;
                    Index = index;
                    ReportModel = reportModel;
                    SqlDataSource = sqlDataSource;
                }
            }
        }
    }
}
