/*
 * Edits a SQL query's parameters on a private list of ParameterViewModel copies, which is written
 * back to the edited collection only at commit. Setting SqlQuery captures its data source, copies
 * its parameters into view models, and marks the list fixed for stored procedures. The add and
 * remove commands change only that list. Preview clones the query with the edited parameters and
 * loads data through template-based dialog, splash and message box services. A non-null EditValue
 * builds the ParameterService from the diagram that owns the collection.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using DevExpress.Data;
	using DevExpress.Data.Utils;
	using DevExpress.DataAccess.Native.Filtering;
	using DevExpress.DataAccess.Native.Sql;
	using DevExpress.DataAccess.Sql;
	using DevExpress.DataAccess.UI.Localization;
	using DevExpress.DataAccess.Wizard.Native;
	using DevExpress.DataAccess.Wizard.Services;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.POCO;
	using DevExpress.Mvvm.UI;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Mvvm.UI.Interactivity;
	using DevExpress.Xpf.DataAccess.DataSourceWizard;
	using DevExpress.Xpf.DataAccess.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Diagram.Native;
	using DevExpress.Xpf.Printing;
	using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraCharts;
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using ParameterViewModel = DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel;

	public class QueryParameterCollectionUITypeEditor : CollectionEditorBase {
		#region static
		public static readonly DependencyProperty
			SqlQueryProperty,
			SelectedParameterProperty,
			ParametersProperty,
			ParameterServiceProperty,
			MessageBoxServiceTemplateProperty,
			IsFixedParametersProperty;

		static readonly DependencyPropertyKey
			ParametersPropertyKey,
			IsFixedParametersPropertyKey,
			ParameterServicePropertyKey;

		/// <summary>
		/// Filled through the out parameter of RegisterServiceTemplateProperty together with
		/// MessageBoxServiceTemplateProperty, and invoked by DoWithMessageBoxService. The splash
		/// and preview accessors below are paired with their templates the same way.
		/// </summary>
		static readonly Action<QueryParameterCollectionUITypeEditor, Action<IMessageBoxService>>
			messageBoxServiceAccessor;
		public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
		static readonly Action<QueryParameterCollectionUITypeEditor, Action<ISplashScreenService>>
			splashScreenServiceAccessor;
		public static readonly DependencyProperty PreviewDialogServiceTemplateProperty;
		static readonly Action<QueryParameterCollectionUITypeEditor, Action<IDialogService>>
			previewDialogServiceAccessor;

		static QueryParameterCollectionUITypeEditor() {
			// Parameters, ParameterService and IsFixedParameters are read-only, so only this class
			// sets them; IsFixedParameters starts as false.
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<QueryParameterCollectionUITypeEditor>.New()
				.Register(c => c.SqlQuery, out SqlQueryProperty, null,
					(dependencyObject, args) => dependencyObject.OnSqlQueryChanged())
				.Register(c => c.SelectedParameter, out SelectedParameterProperty)
				.RegisterReadOnly(c => c.Parameters, out ParametersPropertyKey, out ParametersProperty)
				.RegisterReadOnly(c => c.ParameterService, out ParameterServicePropertyKey, out ParameterServiceProperty)
				.RegisterReadOnly(d => d.IsFixedParameters, out IsFixedParametersPropertyKey, out IsFixedParametersProperty, false);

			ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(
				dependencyPropertyRegistrator,
				c => c.MessageBoxServiceTemplate,
				out MessageBoxServiceTemplateProperty,
				out messageBoxServiceAccessor);

			ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(
				dependencyPropertyRegistrator,
				c => c.SplashScreenServiceTemplate,
				out SplashScreenServiceTemplateProperty,
				out splashScreenServiceAccessor);

			ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(
				dependencyPropertyRegistrator,
				c => c.PreviewDialogServiceTemplate,
				out PreviewDialogServiceTemplateProperty,
				out previewDialogServiceAccessor);

			// This runs after the service template properties are added, all on the same
			// registrator.
			dependencyPropertyRegistrator.OverrideDefaultStyleKey();
		}
		#endregion
		readonly ICommand
			showPreviewCommand,
			addParameterCommand,
			removeParameterCommand;
		/// <summary>
		/// Captured in OnSqlQueryChanged and read by ShowPreview for its connection and services,
		/// so preview needs a query to have been set.
		/// </summary>
		SqlDataSource dataSource;

		public QueryParameterCollectionUITypeEditor() {
			showPreviewCommand = DelegateCommandFactory.Create(ShowPreview);
			addParameterCommand = DelegateCommandFactory.Create(AddParameter);
			removeParameterCommand = DelegateCommandFactory.Create(RemoveParameter);
		}

		#region Properties
		#region SqlQuery
		public ICommand ShowPreviewCommand { get { return showPreviewCommand; } }
		public ICommand AddParameterCommand { get { return addParameterCommand; } }
		public ICommand RemoveParameterCommand { get { return removeParameterCommand; } }
		public SqlQuery SqlQuery {
			get { return (SqlQuery)GetValue(SqlQueryProperty); }
			set { SetValue(SqlQueryProperty, value); }
		}
		void OnSqlQueryChanged() {
			// A null query leaves the previous parameters, data source and fixed flag as they
			// were.
			if(SqlQuery == null) return;
			dataSource = SqlQuery.DataSource;
			// Each parameter is copied with new QueryParameter(x), so edits leave the query's own
			// parameters untouched until commit. For example, a query with two parameters yields
			// two view models.
			Parameters = new ObservableCollection<ParameterViewModel>(SqlQuery
				.Parameters
				.Select(x => ParameterViewModel.Create(new QueryParameter(x), SqlQuery.Parameters)));

			// True only when the query is a StoredProcQuery.
			IsFixedParameters = SqlQuery is StoredProcQuery;
		}
		#endregion
		#region SelectedParameter
		public ParameterViewModel SelectedParameter {
			get { return (ParameterViewModel)GetValue(SelectedParameterProperty); }
			set { SetValue(SelectedParameterProperty, value); }
		}
		#endregion
		#region Parameters
		public ObservableCollection<ParameterViewModel> Parameters {
			get { return (ObservableCollection<ParameterViewModel>)GetValue(ParametersProperty); }
			private set { SetValue(ParametersPropertyKey, value); }
		}
		#endregion
		#region ParameterService
		public IParameterService ParameterService {
			get { return (IParameterService)GetValue(ParameterServiceProperty); }
			private set { SetValue(ParameterServicePropertyKey, value); }
		}
		#endregion
		public bool IsFixedParameters {
			get { return (bool)GetValue(IsFixedParametersProperty); }
			private set { SetValue(IsFixedParametersPropertyKey, value); }
		}

		#region MessageBoxService
		protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
			messageBoxServiceAccessor(this, action);
		}
		public DataTemplate MessageBoxServiceTemplate {
			get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
			set { SetValue(MessageBoxServiceTemplateProperty, value); }
		}
		#endregion
		#region SplashScreenService
		protected void DoWithSplashScreenService(Action<ISplashScreenService> action) {
			splashScreenServiceAccessor(this, action);
		}
		public DataTemplate SplashScreenServiceTemplate {
			get { return (DataTemplate)GetValue(SplashScreenServiceTemplateProperty); }
			set { SetValue(SplashScreenServiceTemplateProperty, value); }
		}
		#endregion
		#region PreviewDialogService
		protected void DoWithPreviewDialogService(Action<IDialogService> action) {
			previewDialogServiceAccessor(this, action);
		}
		public DataTemplate PreviewDialogServiceTemplate {
			get { return (DataTemplate)GetValue(PreviewDialogServiceTemplateProperty); }
			set { SetValue(PreviewDialogServiceTemplateProperty, value); }
		}
		#endregion
		#endregion
		void CloseEditorWindow() {
			// First throws if no CurrentWindowService behavior is attached to this control.
			Interaction
				.GetBehaviors(this)
				.OfType<CurrentWindowService>()
				.First()
				.ActualWindow
				.Close();
		}
		void ShowPreview() {
			// The preview context combines several parts. The query comes from GetQuery, and the
			// connection and connection-parameter service come from dataSource. Parameter values
			// come from ParameterService, so EditValue must have been set. The wait form is driven
			// by the splash service, and errors are reported through the message box service. The
			// loaded data is shown in an OK-only dialog captioned with the query designer title.
			DoWithPreviewDialogService(dialog => dialog.ShowDialog(MessageButton.OK,
				DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryDesignDialogCaption),
				SqlQueryHelper.LoadPreviewData(new PreviewContext(GetQuery(), dataSource.Connection, ParameterService.Parameters,
				dataSource.GetService<IDataConnectionParametersService>(), DBSchemaProviderExFactory.GetIDBSchemaProviderEx(null, new DBSchemaProviderEx()),
				new CustomQueryValidator(), new DevExpress.Xpf.DataAccess.WaitForm.WaitFormActivator(DoWithSplashScreenService),
				new DevExpress.Xpf.DataAccess.WaitForm.ExceptionHandler(DoWithMessageBoxService),
				new DevExpress.Xpf.DataAccess.Native.ConnectionExceptionHandler(DoWithMessageBoxService),
				new DevExpress.Xpf.DataAccess.Native.LoaderExceptionHandler(DoWithMessageBoxService)))));
		}
		void AddParameter() {
			// The callback tells the name generator whether a candidate name is already used in
			// the list.
			var name = ExternalParameterHelper.GenerateParameterName(parameterName => Parameters.Any(x => x.Name == parameterName));
			// New parameters are always of type int and hold the default value for int.
			var parameter = new QueryParameter(name, typeof(int), ParametersHelper.GetDefaultValue(typeof(int)));
			Parameters.Add(ParameterViewModel.Create(parameter, SqlQuery.Parameters));
		}
		void RemoveParameter() {
			// A null or missing selection makes Remove return false and leaves the list unchanged.
			Parameters.Remove(SelectedParameter);
		}
		SqlQuery GetQuery() {
			if(SqlQuery == null)
				return null;
			// Cloning keeps the bound query unchanged; the clone's parameters are replaced by
			// conversions of the edited view models.
			SqlQuery query = SqlQuery.Clone();
			query.Parameters.Clear();
			query.Parameters.AddRange(Parameters.Select(QueryParameter.FromIParameter));
			return query;
		}
		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			// A null EditValue keeps the previous ParameterService.
			if(EditValue == null) return;
			// The collection owner is cast to DiagramItem, so another owner type throws. The
			// owner's diagram root feeds the report designer parameter service.
			ParameterService = new ReportDesignerParameterService(XRDiagramItemBase.GetDiagram((DiagramItem)controller.GetCollectionOwner()).RootItem);
		}
		internal override void BeforeCommitAction() {
			base.BeforeCommitAction();
			// Clears the edited collection, then re-adds one converted parameter per view model in
			// list order. This is where add and remove edits reach the collection.
			RemoveAllItems();
			foreach(var parameter in Parameters) {
				AddItem(QueryParameter.FromIParameter(parameter));
			}
		}
		public override object CreateItem() {
			// New parameters come only from AddParameter, not from the base class's item creation.
			throw new NotSupportedException();
		}
		/// <summary>
		/// These overrides switch off the base class's move, remove and selection handling. Removal
		/// goes through RemoveParameterCommand instead.
		/// </summary>
		protected override bool CanExecuteMoveDownCommand() {
			return false;
		}
		protected override bool CanExecuteMoveUpCommand() {
			return false;
		}
		protected override bool CanExecuteRemoveItemCommand() {
			return false;
		}
		protected override bool ItemIsSelected(object item) {
			return false;
		}
		protected override void MoveItems(bool moveDown) {
		}
		protected override void SetSelected(object item) {
		}
	}
}
