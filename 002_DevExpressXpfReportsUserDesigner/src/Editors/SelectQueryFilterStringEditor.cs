/*
 * Provides dialog editors for a SQL SelectQuery's FilterString and, in the subclass, its
 * GroupFilterString, inside the report designer. Setting ReportModel creates the execute helper,
 * whose transaction holds every change the dialog makes. On first Loaded, ConfigureEditor is
 * queued on the dispatcher: it checks and opens the data source connection, loads the schema for
 * the query's tables, builds a FiltersView and fills the editor's properties from it. Parameters
 * created in the view are added to the data source's query within that transaction. When the host
 * window closes, CommitChanges either saves the filter and commits, or rolls everything back.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraPrinting;
using DevExpress.DataAccess.Native.Filtering;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Xpo.DB;
using DevExpress.Data;
using DevExpress.XtraReports.Native.Data;
using DevExpress.Data.Browsing;
using DevExpress.DataAccess.Native.Sql.QueryBuilder;
using DevExpress.Xpo;
using DevExpress.Utils;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Data.Utils;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.DataAccess.Sql;
using System.Collections.Generic;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.UI;
using DevExpress.DataAccess;
using DevExpress.XtraReports.Native;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.Windows.Controls;
using DevExpress.Xpf.DataAccess;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Xpf.DataAccess.WaitForm;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class SelectQueryFilterStringEditor : QueryBuilderFilterStringEditor {
		
		/// <summary>
		/// Registers ReportModel with a callback that creates the execute helper, registers
		/// SelectQuery, and registers the two service template properties together with the
		/// accessors used to reach those services.
		/// </summary>
		static SelectQueryFilterStringEditor() {
			DependencyPropertyRegistrator<SelectQueryFilterStringEditor>.New()
				.Register(d => d.ReportModel, out ReportModelProperty, (XtraReportDiagramItem)null, d => d.OnReportModelChanged())
				.Register(d => d.SelectQuery, out SelectQueryProperty, (DevExpress.DataAccess.Sql.SelectQuery)null)
				.RegisterServiceTemplateProperty(d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor)
				.RegisterServiceTemplateProperty(d => d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty, out splashScreenServiceAccessor)
				.OverrideDefaultStyleKey();
		}
		
		public static readonly DependencyProperty ReportModelProperty;
		public static readonly DependencyProperty SelectQueryProperty;
		
		
		public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
		
		static readonly Action<SelectQueryFilterStringEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;
		public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
		static readonly Action<SelectQueryFilterStringEditor, Action<ISplashScreenService>> splashScreenServiceAccessor;
		/// <summary>
		/// Stays null until a non-null ReportModel is assigned. The parameter service,
		/// OnParameterCreated, Save and CommitChanges all rely on it, so ReportModel has to be set
		/// before the dialog is used.
		/// </summary>
		WrappedExecuteHelper executeHelper;

		/// <summary>
		/// Created on first use and then reused, so every parameter added through the view goes
		/// through the same wrapper and transaction.
		/// </summary>
		IParameterService parameterService;
		readonly DevExpress.Mvvm.UI.CurrentWindowService currentWindowService;
		
		/// <summary>
		/// Points Save at SelectQuery.FilterString; the group editor overrides it to target
		/// GroupFilterString.
		/// </summary>
		internal virtual PropertyDescriptor FilterStringPropertyDescriptor { 
			get {
				return XRProxyPropertyDescriptor.Create<DevExpress.DataAccess.Sql.SelectQuery>(null, PropertyDescriptorHelper.GetProperty<DevExpress.DataAccess.Sql.SelectQuery, string>(x => x.FilterString),  _ => _);
			}
		}
		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}

		/// <summary>
		/// A null ReportModel leaves any existing helper in place.
		/// </summary>
		void OnReportModelChanged() {
			if(ReportModel == null)
				return;
			executeHelper = ExecuteWithSelectionRestoreHelper.Create(ReportModel.Diagram);
		}
		public DevExpress.DataAccess.Sql.SelectQuery SelectQuery {
			get { return (DevExpress.DataAccess.Sql.SelectQuery)GetValue(SelectQueryProperty); }
			set { SetValue(SelectQueryProperty, value); }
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


		public SelectQueryFilterStringEditor() {
			this.currentWindowService = new CurrentWindowService();
			this.Loaded += OnLoaded;
		}

		/// <summary>
		/// Attaching the window service makes the host window's closing run CommitChanges, whatever
		/// the reason for the close.
		/// </summary>
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			currentWindowService.ClosingCommand = DelegateCommandFactory.Create(CommitChanges);
			Interaction.GetBehaviors(this).Add(currentWindowService);
		}

		internal IParameterService GetParameterService() {
			return
				parameterService ??
				(parameterService = ReportModel.With(x => new ParameterServiceWrapper(x, executeHelper.Transaction)));
		}

		internal virtual FiltersView CreateFiltersView(DBSchema dbSchema) {
			// Maps each query table's ActualName to the table or view whose Name matches exactly,
			// or to null if there is none. For example, a table with Name "Orders" and ActualName
			// "o" gives the key "o" mapped to the Orders schema object. Two query tables with the
			// same ActualName make ToDictionary throw.
			var dbObjects = dbSchema.Tables.Union(dbSchema.Views).ToArray();
			Dictionary<string, DBTable> dbTableLookupByName = SelectQuery.Tables
				.ToDictionary(x => x.ActualName, table => dbObjects.FirstOrDefault(x => string.Equals(x.Name, table.Name, StringComparison.Ordinal)));
			FilterModel filterModel = new FilterModel(SelectQuery.FilterString, SelectQuery.Parameters);
			FiltersView filtersView = FiltersView.Create(x => { }, GetParameterService(), null);
			// This handler is removed again in CommitChanges.
			filtersView.ParameterCreated += OnParameterCreated;
			SqlFilterPresenter<FilterModel, FiltersView> presenter = new SqlFilterPresenter<FilterModel, FiltersView>(filterModel, filtersView, SelectQuery, dbTableLookupByName);
			presenter.InitView();
			// Existing query parameters are given to the view after the presenter has initialized
			// it.
			filtersView.SetExistingParameters(SelectQuery.Parameters);
			return filtersView;
		}

		/// <summary>
		/// Passes the filter string through unchanged; the group editor overrides this to undo its
		/// table-name prefixing.
		/// </summary>
		internal virtual string CoerceFilterString(string filterString) {
			return filterString;
		}

		/// <summary>
		/// Two checks can stop setup: a failed connection validation or a connection that does not
		/// open. In either case the window is closed and no view is built.
		/// </summary>
		void ConfigureEditor(XtraReportDiagramItem reportModel, DevExpress.DataAccess.Sql.SelectQuery query) {
			Guard.ArgumentNotNull(reportModel, nameof(reportModel));
			Guard.ArgumentNotNull(query, nameof(query));
			bool isValid = true;
			// A null result from the validator counts as failure; the flag is set inside the
			// callback because the message box service is only reachable through it.
			DoWithMessageBoxService(delegate (IMessageBoxService dialog) {
				if(SlqDataSourceConnectionValidator.ValidateConnection(SelectQuery.DataSource, dialog) == null)
					isValid = false;
			});
			if(!isValid) {
				currentWindowService.ActualWindow.Close();
				return;
			}
			WaitFormActivator waitFormActivator = new WaitFormActivator(DoWithSplashScreenService);
			ExceptionHandler exceptionHandler = new ExceptionHandler(DoWithMessageBoxService);
			DevExpress.DataAccess.Native.Sql.IDataConnectionParametersService connectionParametersService =
				ServiceProviderExtensions.GetService<DevExpress.DataAccess.Native.Sql.IDataConnectionParametersService>(SelectQuery.DataSource);
			if(!ConnectionHelper.OpenConnection(SelectQuery.DataSource.Connection, exceptionHandler, waitFormActivator, connectionParametersService))
				isValid = false;
			if(!isValid) {
				currentWindowService.ActualWindow.Close();
				return;
			}
			UIDataLoader uiDataLoader = new UIDataLoader(waitFormActivator, exceptionHandler);
			DBSchemaProviderEx schemaProviderEx = new DBSchemaProviderEx();
			IDBSchemaProviderEx dbSchemaProvider = DBSchemaProviderExFactory.GetIDBSchemaProviderEx(new DBSchemaProvider(), schemaProviderEx);
			// Only the tables named in the query are loaded, which keeps schema loading limited to
			// what the filter can refer to.
			string[] tables = SelectQuery.Tables.Select(x => x.Name).ToArray();
			var dbSchema = uiDataLoader.LoadSchema(schemaProviderEx, SelectQuery.DataSource.Connection, tables);
			FiltersView filtersView = CreateFiltersView(dbSchema);
			// SetCurrentValue keeps any bindings on these properties. The edit value starts as the
			// filter string the view loaded from the query.
			SetCurrentValue(EditValueProperty, filtersView.FilterString);
			SetCurrentValue(FiltersViewProperty, filtersView);
			SetCurrentValue(AdditionalPropertiesProperty, filtersView.AdditionalProperties);
			SetCurrentValue(ParameterServiceProperty, filtersView.ParameterService);
			SetCurrentValue(ObjectTypeProperty, typeof(Stub));
			SetCurrentValue(ShowGroupCommandsIconProperty, true);
		}

		void OnLoaded(object sender, RoutedEventArgs e) {
			this.Loaded -= OnLoaded;
			// Unsubscribing makes setup run only once. Queuing the call lets loading finish before
			// the connection and schema work starts.
			Dispatcher.BeginInvoke(new Action(() => {
				ConfigureEditor(ReportModel, SelectQuery);
			}));
		}

		/// <summary>
		/// Inserts the new parameter at the end of the matching query's parameter list in the data
		/// source, found by the query's name, inside the transaction, so a rollback removes it
		/// again. With two existing parameters it goes in at index 2.
		/// </summary>
		void OnParameterCreated(object sender, ParameterCreatedEventArgs e) {
			IAddRemoveActions addRemoveActions = new AddRemoveActions();
			DiagramItemFinder dataSourceFinder =
				ReportModel.Factory.GetModel(SelectQuery.DataSource).GetFinder();
			CompositeFinder<IDiagramItem, IList<QueryParameter>> listFinder =
				new CompositeFinder<IDiagramItem, IList<QueryParameter>>(dataSourceFinder, x => x.GetXRObject<SqlDataSource>().Queries[SelectQuery.Name].Parameters);
			addRemoveActions.InsertItem(executeHelper.Transaction, listFinder, e.Parameter, SelectQuery.Parameters.Count);
		}

		/// <summary>
		/// ApplyFilterCommand runs first so that EditValue holds the view's current filter before
		/// it is written. The finder locates the query again by name within the data source's
		/// diagram item when the property change is applied.
		/// </summary>
		void Save() {
			this.ApplyFilterCommand.Execute(null);
			DiagramItemFinder dataSourceFinder = ReportModel.Factory.GetModel(SelectQuery.DataSource).GetFinder();
			Func<DevExpress.DataAccess.Sql.SelectQuery, IItemFinder<DevExpress.DataAccess.Sql.SelectQuery>> getFinder =
				query => new CompositeFinder<IDiagramItem, DevExpress.DataAccess.Sql.SelectQuery>(dataSourceFinder, x => (DevExpress.DataAccess.Sql.SelectQuery)x.GetXRObject<SqlDataSource>().Queries[query.Name]);			
			PropertyActions.SetProperty(executeHelper.Transaction, CoerceFilterString(EditValue), SelectQuery, FilterStringPropertyDescriptor, getFinder);			
			executeHelper.Commit();
		}
		
		/// <summary>
		/// The handler is removed before saving or rolling back. A DialogResult of false or null
		/// rolls back every change, including added parameters.
		/// </summary>
		void CommitChanges() {
			FiltersView.Do(x => x.ParameterCreated -= OnParameterCreated);
			bool? dialogResult = currentWindowService.ActualWindow.DialogResult;
			if(dialogResult == true) {
				Save();
			}
			else {
				executeHelper.Rollback();
			}
		}


	}
	
	/// <summary>
	/// Edits GroupFilterString instead, working on a virtual schema built from the query so the
	/// filter can refer to its table names.
	/// </summary>
	public class SelectQueryGroupFilterStringEditor : SelectQueryFilterStringEditor {
		
		internal override PropertyDescriptor FilterStringPropertyDescriptor {
			get {
				return XRProxyPropertyDescriptor.Create<DevExpress.DataAccess.Sql.SelectQuery>(null, PropertyDescriptorHelper.GetProperty<DevExpress.DataAccess.Sql.SelectQuery, string>(x => x.GroupFilterString),  _ => _);
			}
		}

		internal override FiltersView CreateFiltersView(DBSchema dbSchema) {
			// Table names are added to the stored group filter before editing, and the lookup is
			// keyed by the virtual tables' names. If there is no parameter service, an empty
			// parameter set is used.
			string groupFilterString = GroupFilterPatcher.PrependTableNames(SelectQuery.GroupFilterString, SelectQuery);
			FilterModel filterModel = new FilterModel(groupFilterString, SelectQuery.Parameters);
			Dictionary<string, DBTable> table = GroupFilterPatcher.GetVirtualSchema(SelectQuery, dbSchema, GetParameterService().With(x => x.Parameters) ??
				Enumerable.Empty<IParameter>()).ToDictionary(x => x.Name);
			FiltersView filtersView = FiltersView.Create(x => { }, GetParameterService(), null);
			SqlFilterPresenter<FilterModel, FiltersView> presenter = new SqlFilterPresenter<FilterModel, FiltersView>(filterModel, filtersView, SelectQuery, table);
			presenter.InitView();
			return filtersView;
		}

		/// <summary>
		/// Removes the table-name prefixes added in CreateFiltersView from EditValue, which is the
		/// same value Save passes in, so the stored group filter keeps its unprefixed form.
		/// </summary>
		internal override string CoerceFilterString(string filterString) {
			return GroupFilterPatcher.CutOffTableNames(EditValue, SelectQuery);
		}
	}
}
