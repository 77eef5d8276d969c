/*
 * Provides the report designer's editor commands: dialog editors for charts, pivot grids,
 * watermarks, rich text, bands, style sheets, and SQL, object and JSON data sources, plus
 * chart-layout save and load, rich-text file loading and table-cell splitting. Each command is a
 * DelegateCommand created once in the constructor and exposed through an overridden property.
 * Every handler reads the current selection from the shared reportModel and its diagram. Changes
 * to report objects go through diagram transactions, so each edit can be undone as one step. The
 * data-source editors share a flow: check the selected source, build a wizard model, validate it,
 * show a themed dialog attached to the active window, and commit only when the user presses OK.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Office.Internal;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using DevExpress.DataAccess;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.Wizard.Model;
using System.Collections.ObjectModel;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.XtraRichEdit.Localization;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.DataAccess.Json;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.UI.Localization;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraReports.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XREditorCommands : BaseXREditorCommands {
        readonly DelegateCommand<IReportDesignerUI> loadFileCommand;

        /// <summary>
        /// Diagram model of the edited report. It supplies the diagram, the selection, the item
        /// factory and the designer services that every command below uses.
        /// </summary>
        readonly XtraReportDiagramItem reportModel;
        readonly DelegateCommand runChartDesignerCommand;
        readonly DelegateCommand runPivotGridDesignerCommand;
        readonly DelegateCommand runWatermarkEditorCommand;
        readonly DelegateCommand saveChartLayout;
        readonly DelegateCommand loadChartLayout;
        readonly DelegateCommand runRichTextEditorCommand;
        readonly DelegateCommand runBandsCollectionEditorCommand;
        readonly DelegateCommand configureConnectionCommand;
        readonly DelegateCommand runStyleSheetEditorCommand;
        readonly DelegateCommand splitCellsCommand;
        readonly DelegateCommand runObjectConstructorEditorCommand;
        readonly DelegateCommand runObjectDataSourceEditorCommand;
        readonly DelegateCommand runObjectParametersEditorCommand;
        readonly DelegateCommand runObjectDataMemberEditorCommand;
        readonly DelegateCommand runJsonSourceEditorCommand;

        /// <summary>
        /// Is null when the diagram's primary selection is not an XRComponentDiagramItemBase.
        /// </summary>
        XRComponentDiagramItemBase PrimarySelection { get { return reportModel.Diagram.PrimarySelection as XRComponentDiagramItemBase; } }

        /// <summary>
        /// Creates every command once, so each property below returns the same instance for the
        /// lifetime of this object.
        /// </summary>
        public XREditorCommands(XtraReportDiagramItem reportModel) {
            this.reportModel = reportModel;
            // The boolean argument of DelegateCommand is useCommandManager. With false, a command
            // is not re-queried by WPF's CommandManager, so any CanExecute check is re-evaluated
            // only when it is raised explicitly.
            runChartDesignerCommand = new DelegateCommand(RunChartDesigner, false);
            // Only this command and the split-cells command have a CanExecute check; every other
            // command here can always execute.
            runPivotGridDesignerCommand = new DelegateCommand(RunPivotGridDesigner, CanRunPivotGridDesigner, false);
            runWatermarkEditorCommand = new DelegateCommand(RunWatermarkEditor, false);
            runBandsCollectionEditorCommand = new DelegateCommand(RunBandsCollectionEditor, false);
            saveChartLayout = new DelegateCommand(DoSaveChartLayout, false);
            loadChartLayout = new DelegateCommand(DoLoadChartLayout, false);
            loadFileCommand = new DelegateCommand<IReportDesignerUI>(DoLoadFile, false);
            runRichTextEditorCommand = new DelegateCommand(RunRichTextEditor, false);
            configureConnectionCommand = new DelegateCommand(RunConfigureConnectionEditor, false);
            runStyleSheetEditorCommand = new DelegateCommand(RunStyleSheetEditor, false);
            // Split Cells can run only while at least one item is selected and every selected
            // item is a table cell.
            splitCellsCommand = new DelegateCommand(DoSplitCells, () => {
                // With true, WPF's CommandManager re-queries this check as selection and focus
                // change, so the command follows the current selection without explicit
                // notification.
                return reportModel.Diagram.SelectedItems.Count > 0 && reportModel.Diagram.SelectedItems.All(x => x is XRTableCellDiagramItem);
            }, true);

            runObjectConstructorEditorCommand = new DelegateCommand(RunObjectConstructorEditor, false);
            runObjectDataSourceEditorCommand = new DelegateCommand(RunObjectDataSourceEditor, false);
            runObjectParametersEditorCommand = new DelegateCommand(RunObjectParametersEditor, false);
            runObjectDataMemberEditorCommand = new DelegateCommand(RunObjectDataMemberEditor, false);
            runJsonSourceEditorCommand = new DelegateCommand(RunJsonSourceEditor, false);
        }

        public override System.Windows.Input.ICommand SplitCells {
            get { return splitCellsCommand; }
        }


        public override System.Windows.Input.ICommand RunChartDesignerCommand {
            get { return runChartDesignerCommand; }
        }

        public override System.Windows.Input.ICommand RunPivotGridDesignerCommand {
            get { return runPivotGridDesignerCommand; }
        }

        public override System.Windows.Input.ICommand RunWatermarkEditorCommand {
            get { return runWatermarkEditorCommand; }
        }

        public override System.Windows.Input.ICommand RunRichTextEditorCommand {
            get { return runRichTextEditorCommand; }
        }

        public override System.Windows.Input.ICommand ConfigureConnectionCommand {
            get { return configureConnectionCommand; }
        }

        public override System.Windows.Input.ICommand SaveChartLayout {
            get { return saveChartLayout; }
        }

        public override System.Windows.Input.ICommand LoadChartLayout {
            get { return loadChartLayout; }
        }

        public override DevExpress.Mvvm.ICommand<IReportDesignerUI> LoadFile {
            get { return loadFileCommand; }
        }

        public override System.Windows.Input.ICommand RunBandsCollectionEditorCommand {
            get { return runBandsCollectionEditorCommand; }
        }

        public override System.Windows.Input.ICommand RunStyleSheetEditorCommand {
            get { return runStyleSheetEditorCommand; }
        }

        public override System.Windows.Input.ICommand RunObjectConstructorEditorCommand {
            get { return runObjectConstructorEditorCommand; }
        }

        public override System.Windows.Input.ICommand RunObjectDataSourceEditorCommand {
            get { return runObjectDataSourceEditorCommand; }
        }

        public override System.Windows.Input.ICommand RunObjectParametersEditorCommand {
            get { return runObjectParametersEditorCommand; }
        }

        public override System.Windows.Input.ICommand RunObjectDataMemberEditorCommand {
            get { return runObjectDataMemberEditorCommand; }
        }

        public override System.Windows.Input.ICommand RunJsonSourceEditorCommand {
            get { return runJsonSourceEditorCommand; }
        }

        /// <summary>
        /// Localized captions for the warning boxes raised by the object data-source editors. Each
        /// editor passes its own caption to ShowWarning.
        /// </summary>
        static string DataSourceEditorCaption {
            get { return DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceEditorCaption); }
        }

        static string DataMemberEditorCaption {
            get { return DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.DataMemberEditorCaption); }
        }

        static string ParametersEditorCaption {
            get { return DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ParametersEditorCaption); }
        }

        static string CtorParametersEditorCaption {
            get { return DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.CtorParametersEditorCaption); }
        }

        /// <summary>
        /// Reconfigures the whole object data source, starting at the assembly page. The validator
        /// accepts every model, so no pre-check applies here.
        /// </summary>
        void RunObjectDataSourceEditor() {
            Action<ConnectionConfigurationViewModel, ObjectDataSource> commitEditorAction = (viewModel, objectDataSource) => {
                var dataSourceModel = viewModel.DataSourceModel;

                // Materializes a temporary ObjectDataSource from the wizard model so that its
                // DataSource, DataMember, Parameters and Constructor can be copied into one
                // snapshot for the transaction.
                var ds = (ObjectDataSource)new DataComponentCreator().CreateDataComponent(dataSourceModel);
                ObjectDataSourceData objectDataSourceData = new ObjectDataSourceData(ds.DataSource, ds.DataMember, ds.Parameters, ds.Constructor, reportModel.Diagram.SelectionModel);
                // The snapshot is applied to the selected source inside one diagram transaction,
                // with an apply delegate and an undo delegate, so the edit can be undone as a
                // single step.
                SelectionActions.Execute(reportModel.Diagram, transaction => {
                    transaction.Execute(objectDataSourceData,
                        newValue => ObjectDataSourceData.SetObjectDataSourceData(newValue, objectDataSource),
                        oldValue => ObjectDataSourceData.SetObjectDataSourceData(oldValue, objectDataSource));
                });
            };
            // Casts the selected model to ObjectDataSourceDiagramItem, so this command assumes an
            // object data source is selected.
            RunObjectDataSourceConfigurationWizard(((ObjectDataSourceDiagramItem)reportModel.SelectedModel).XRObject, typeof(ChooseObjectAssemblyPage<IDataSourceModel>), commitEditorAction, model => true);
        }

        /// <summary>
        /// Edits only the constructor binding of the selected object data source, starting at the
        /// binding-mode page.
        /// </summary>
        void RunObjectConstructorEditor() {
            Action<ConnectionConfigurationViewModel, ObjectDataSource> commitEditorAction = (viewModel, objectDataSource) => {
                var dataSourceModel = viewModel.DataSourceModel;

                // Gives three outcomes. With no ObjectConstructor the result is null. With a
                // constructor but null CtorParameters the result is an empty array. Otherwise the
                // result is the wizard's parameters.
                Parameter[] ctorParameters = dataSourceModel.ObjectConstructor != null ? dataSourceModel.CtorParameters ?? new DevExpress.DataAccess.ObjectBinding.Parameter[0] : null;
                // Maps those outcomes. A null array gives null constructor info, an empty array
                // gives ObjectConstructorInfo.Default, and two parameters give new info built from
                // those two.
                DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo ctorInfo = ctorParameters != null
                        ? ctorParameters.Length != 0 ? new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo(ctorParameters) : DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo.Default
                        : null;

                var value = new ObjectConstructorData(ctorInfo, reportModel.Diagram.SelectionModel);
                SelectionActions.Execute(reportModel.Diagram, transaction => {
                    transaction.Execute(value,
                        newValue => ObjectConstructorData.SetObjectConstructorData(newValue, objectDataSource),
                        oldValue => ObjectConstructorData.SetObjectConstructorData(oldValue, objectDataSource));
                });
            };
            ObjectDataSource dataSource = ((ObjectDataSourceDiagramItem)reportModel.SelectedModel).XRObject;
            // Warns and stops before the wizard opens when the source has no DataSource, because
            // the constructor cannot be chosen without a type.
            if (dataSource.DataSource == null) {
                ShowWarning(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardUninitializedDataSourceError), CtorParametersEditorCaption);
                return;
            }
            // When DataSource holds a Type, that type is checked, and an abstract type is rejected
            // because it has no constructor to call.
            Type dataSourceType = dataSource.DataSource as Type ?? dataSource.GetType();
            if (dataSourceType.IsAbstract) {
                ShowWarning(string.Format(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardIncorrectIAbstractDataSourceTypeError), DevExpress.DataAccess.Native.ObjectBinding.TypeNamesHelper.ShortName(dataSourceType)), CtorParametersEditorCaption);
                return;
            }
            // Runs after the wizard model is built but before the dialog opens. A false result
            // aborts silently, because the warning has already been shown.
            Func<IDataSourceModel, bool> validateDataSourceModel = model => {
                if (((IObjectDataSourceModel)model).ObjectType == null) {
                    ShowWarning(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardUnspecifiedObjectTypeError), CtorParametersEditorCaption);
                    return false;
                }
                // Rejects the model when its ObjectMember is static, and names the member and the
                // type in the warning.
                if (((IObjectDataSourceModel)model).ObjectMember != null && ((IObjectDataSourceModel)model).ObjectMember.IsStatic) {
                    ShowWarning(string.Format(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardDataSourceNotStaticWarning), ((IObjectDataSourceModel)model).ObjectMember.Name, DevExpress.DataAccess.Native.ObjectBinding.TypeNamesHelper.ShortName(dataSourceType)), CtorParametersEditorCaption);
                    return false;
                }
                return true;
            };
            RunObjectDataSourceConfigurationWizard(dataSource, typeof(ChooseObjectBindingModePage<IDataSourceModel>), commitEditorAction, validateDataSourceModel);
        }

        /// <summary>
        /// Edits only the data member and its parameters of the selected object data source,
        /// starting at the member-choice page.
        /// </summary>
        protected void RunObjectDataMemberEditor() {
            Action<ConnectionConfigurationViewModel, ObjectDataSource> commitEditorAction = (viewModel, objectDataSource) => {
                var dataSourceModel = viewModel.DataSourceModel;

                // As in the data-source editor, a temporary ObjectDataSource is built from the
                // model; only its DataMember and Parameters go into the snapshot.
                var ds = (ObjectDataSource)new DataComponentCreator().CreateDataComponent(dataSourceModel);
                var objectDataMemberData = new ObjectDataMemberData(ds.DataMember, ds.Parameters, reportModel.Diagram.SelectionModel);
                SelectionActions.Execute(reportModel.Diagram, transaction => {
                    transaction.Execute(objectDataMemberData,
                        newValue => ObjectDataMemberData.SetObjectDataMemberData(newValue, objectDataSource),
                        oldValue => ObjectDataMemberData.SetObjectDataMemberData(oldValue, objectDataSource));
                });
            };
            ObjectDataSource dataSource = ((ObjectDataSourceDiagramItem)reportModel.SelectedModel).XRObject;
            // A DataSource is required before a member can be chosen; without one the command
            // warns and returns.
            if (dataSource.DataSource == null) {
                ShowWarning(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardUninitializedDataSourceError), DataMemberEditorCaption);
                return;
            }
            Func<IDataSourceModel, bool> validateDataSourceModel = model => {
                if (((IObjectDataSourceModel)model).ObjectType == null) {
                    ShowWarning(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardUnspecifiedObjectTypeError), DataMemberEditorCaption);
                    return false;
                }
                // The object type is resolved first so it can be checked for bindable members. A
                // type with none would give an empty member page, so it is rejected with a
                // warning.
                var resolvedObjectType = ((IObjectDataSourceModel)model).ObjectType.ResolveType();
                if (!ObjectBindingPagesRouter.TypeHasBindableMembers(resolvedObjectType)) {
                    ShowWarning(string.Format(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardObjectTypeHasNoBindableMembersWarning),
                         DevExpress.DataAccess.Native.ObjectBinding.TypeNamesHelper.ShortName(resolvedObjectType)), DataMemberEditorCaption);
                    return false;
                }
                return true;
            };
            RunObjectDataSourceConfigurationWizard(dataSource, typeof(ChooseObjectMemberPage<IDataSourceModel>), commitEditorAction, validateDataSourceModel);
        }

        /// <summary>
        /// Edits only the parameters of the selected data member, starting at the member-parameters
        /// page.
        /// </summary>
        protected void RunObjectParametersEditor() {
            Action<ConnectionConfigurationViewModel, ObjectDataSource> commitEditorAction = (viewModel, objectDataSource) => {
                var dataSourceModel = viewModel.DataSourceModel;

                // Takes MemberParameters straight from the wizard model, with no temporary data
                // source.
                var objectParametersData = new ObjectParametersData(dataSourceModel.MemberParameters, reportModel.Diagram.SelectionModel);
                SelectionActions.Execute(reportModel.Diagram, transaction => {
                    transaction.Execute(objectParametersData,
                        newValue => ObjectParametersData.SetObjectParametersData(newValue, objectDataSource),
                        oldValue => ObjectParametersData.SetObjectParametersData(oldValue, objectDataSource));
                });
            };
            ObjectDataSource dataSource = ((ObjectDataSourceDiagramItem)reportModel.SelectedModel).XRObject;
            if (dataSource.DataSource == null) {
                ShowWarning(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardUninitializedDataSourceError), ParametersEditorCaption);
                return;
            }
            // Requires both a DataSource and a DataMember; the two checks run in that order, so a
            // source with neither gets only the first warning.
            if (dataSource.DataMember == null) {
                ShowWarning(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardUninitializedDataMemberError), ParametersEditorCaption);
                return;
            }
            // The model must have a member that is not a property and has at least one parameter.
            // For example, a method with zero parameters fails the third check and produces the
            // no-parameters warning.
            Func<IDataSourceModel, bool> validateDataSourceModel = model => {
                if (((IObjectDataSourceModel)model).ObjectMember == null) {
                    ShowWarning(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardUnspecifiedMemberError), ParametersEditorCaption);
                    return false;
                }
                if (((IObjectDataSourceModel)model).ObjectMember.IsProperty) {
                    ShowWarning(string.Format(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardPropertyParametersWarning), ((IObjectDataSourceModel)model).ObjectMember.Name), ParametersEditorCaption);
                    return false;
                }
                if (((IObjectDataSourceModel)model).MemberParameters.Length == 0) {
                    ShowWarning(string.Format(DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DataAccessUIStringId.ObjectDataSourceConfigWizardNoParametersError), ((IObjectDataSourceModel)model).ObjectMember.Name), ParametersEditorCaption);
                    return false;
                }
                return true;
            };
            RunObjectDataSourceConfigurationWizard(dataSource, typeof(ObjectMemberParametersPage<IDataSourceModel>), commitEditorAction, validateDataSourceModel);
        }

        /// <summary>
        /// Shared driver for the three object editors and the full data-source editor. The
        /// startPageType chooses the wizard page the dialog opens on, validateDataSourceModel may
        /// cancel before the dialog is shown, and commitEditorAction writes the result back only
        /// after OK.
        /// </summary>
        void RunObjectDataSourceConfigurationWizard(ObjectDataSource objectDataSource, Type startPageType, Action<ConnectionConfigurationViewModel, ObjectDataSource> commitEditorAction, Func<IDataSourceModel, bool> validateDataSourceModel) {
            var uiServices = ReportDesigner.GetDesigner(reportModel);
            // The registry's services are copied into a new collection so they can be passed to
            // the view model and searched for a solution types provider.
            var services = new ObservableCollection<EntryBase>(uiServices.ServicesRegistry.OptionallyReplaceDBSchemaProviderInstance());
            // Uses a solution types provider registered in the services when there is one,
            // otherwise the helper's provider.
            var solutionService = services.GetInstance<DevExpress.Entity.ProjectModel.ISolutionTypesProvider>() ?? DataSourceWizardClientHelper.GetSolutionTypesProvider();
            // Model building gets a wait-form activator and an exception handler tied to the
            // designer's splash-screen and message-box services. A null model ends the command
            // with no dialog.
            var model = DataSourceModelHelper.GetObjectDataSourceModel(objectDataSource, solutionService, new WaitFormActivator(uiServices.DoWithSplashScreenService), new ExceptionHandler(uiServices.DoWithMessageBoxService));
            if (model == null)
                return;

            // The data source type is set explicitly to Object before validation, so the
            // validators and the wizard see an object data source.
            model.DataSourceType = DataSourceType.Object;

            if (!validateDataSourceModel(model))
                return;

            // startPageType tells the view model which wizard page to open first.
            var viewModel = new ConnectionConfigurationViewModel(services, uiServices.DataSourceWizardSettings, model, startPageType);
            var dialogServiceTemplate = reportModel.Diagram.FindResourceByThemeKey<ReportDesignerDialogThemeKeysExtension, ReportDesignerDialogThemeKeys, DataTemplate>(ReportDesignerDialogThemeKeys.ConfigureConnectionDialogServiceTemplate);
            // If the theme supplies no dialog template, the command does nothing.
            if (dialogServiceTemplate == null)
                return;

            // The dialog service is built from the themed template and attached to the active
            // window as its owner for the duration of one dialog.
            var designerDialogService = TemplateHelper.LoadFromTemplate<IDialogService>(dialogServiceTemplate);
            this.GetServiceOwner().Do(serviceOwner => {
                var service = (ServiceBase)designerDialogService;
                service.Attach(serviceOwner);
                // The caption comes from the designer localizer. Any result other than OK, such as
                // Cancel or closing the window, leaves the data source unchanged.
                var result = designerDialogService?.ShowDialog(MessageButton.OKCancel, ReportDesignerStringId.DataSource_ConfigureConnection.GetString(), viewModel);
                if (result == MessageResult.OK) {
                    commitEditorAction(viewModel, objectDataSource);
                    // An empty property name tells listeners of the selection model, by
                    // INotifyPropertyChanged convention, that all its properties may have changed,
                    // so bound property views refresh after the commit.
                    reportModel.Diagram.SelectionModel.RaisePropertyChanged("");
                }
                // Detaches the service whether or not the user confirmed, so the next dialog can
                // attach a fresh one.
                service.Detach();
            });
        }

        /// <summary>
        /// Edits the JSON source and schema of the selected JSON data source, starting at the
        /// source-choice page.
        /// </summary>
        protected void RunJsonSourceEditor() {
            // Copies the wizard's JsonSource and JsonSchema into a snapshot and applies it to the
            // data source in one undoable transaction.
            void commitEditorAction(ConnectionConfigurationViewModel viewModel, JsonDataSource dataSource) {
                var dataSourceModel = viewModel.DataSourceModel;

                var jsonDataSourceData = new JsonDataSourceData(dataSourceModel.JsonSource, dataSourceModel.JsonSchema, reportModel.Diagram.SelectionModel);
                SelectionActions.Execute(reportModel.Diagram, transaction => transaction.Execute(jsonDataSourceData,
                    newValue => JsonDataSourceData.SetJsonDataSourceData(newValue, dataSource),
                    oldValue => JsonDataSourceData.SetJsonDataSourceData(oldValue, dataSource))
                );
            }
            // Casts the selected object directly to JsonDataSource, so this command assumes a JSON
            // data source is selected.
            RunJsonDataSourceConfigurationWizard(((JsonDataSource)reportModel.SelectedModel.XRObject), typeof(ChooseJsonSourcePage<IDataSourceModel>), commitEditorAction);
        }

        /// <summary>
        /// Follows the object wizard's flow without a validator and without a null-model check. The
        /// dialog caption is a fixed string, and the selection model is not notified after the
        /// commit.
        /// </summary>
        void RunJsonDataSourceConfigurationWizard(JsonDataSource dataSource, Type startPageType, Action<ConnectionConfigurationViewModel, JsonDataSource> commitEditorAction) {
            var uiServices = ReportDesigner.GetDesigner(reportModel);
            var model = DataSourceModelHelper.GetJsonDataSourceModel(dataSource);
            // The data source type is set explicitly to Json before the model is given to the view
            // model.
            model.DataSourceType = DataSourceType.Json;

            var viewModel = new ConnectionConfigurationViewModel(new ObservableCollection<EntryBase>(uiServices.ServicesRegistry.OptionallyReplaceDBSchemaProviderInstance()), uiServices.DataSourceWizardSettings, model, startPageType);
            var dialogServiceTemplate = reportModel.Diagram.FindResourceByThemeKey<ReportDesignerDialogThemeKeysExtension, ReportDesignerDialogThemeKeys, DataTemplate>(ReportDesignerDialogThemeKeys.ConfigureConnectionDialogServiceTemplate);
            if (dialogServiceTemplate == null) return;

            var designerDialogService = TemplateHelper.LoadFromTemplate<IDialogService>(dialogServiceTemplate);
            this.GetServiceOwner().Do(serviceOwner => {
                var service = (ServiceBase)designerDialogService;
                service.Attach(serviceOwner);
                // Commits only on OK; the service is detached afterwards in every case.
                if(designerDialogService?.ShowDialog(MessageButton.OKCancel, "Json Data Source Editor", viewModel) == MessageResult.OK) {
                    commitEditorAction(viewModel, dataSource);
                }
                service.Detach();
            });
        }

        /// <summary>
        /// Shows a modal warning with an OK button through the designer's message-box service. The
        /// object editors call it from their pre-checks and validators before returning early.
        /// </summary>
        void ShowWarning(string text, string caption) {
            var uiServices = ReportDesigner.GetDesigner(reportModel.Diagram);
            uiServices.DoWithMessageBoxService(x => x.ShowMessage(text, caption, MessageButton.OK, MessageIcon.Warning));
        }
        /// <summary>
        /// Returns the connection that was in place before the assignment. The transaction uses it
        /// as the apply and undo delegate, so each direction assigns one connection and yields the
        /// one it replaced.
        /// </summary>
        DevExpress.DataAccess.Sql.SqlDataConnection AssignConnection(SqlDataConnection connection, SqlDataSource dataSource) {
            DevExpress.DataAccess.Sql.SqlDataConnection oldConnection = dataSource.Connection;
            dataSource.AssignConnection(connection);
            return oldConnection;
        }

        /// <summary>
        /// Edits the SQL connection of the selected SQL data source. It assumes the selected model
        /// is a SqlDataSourceDiagramItem.
        /// </summary>
        void RunConfigureConnectionEditor() {
            SqlDataSource dataSource = ((SqlDataSourceDiagramItem)reportModel.SelectedModel).XRObject;
            ReportDesigner designer = ReportDesigner.GetDesigner(reportModel);
            // The view model is seeded with the source's current connection, so the dialog opens
            // on the existing settings.
            SqlConnectionConfigurationEditorViewModel viewModel = CreateViewModel(dataSource, designer);
            var dialogServiceTemplate = reportModel.Diagram.FindResourceByThemeKey<ReportDesignerDialogThemeKeysExtension, ReportDesignerDialogThemeKeys, DataTemplate>(ReportDesignerDialogThemeKeys.ConfigureConnectionDialogServiceTemplate);
            if (dialogServiceTemplate == null) return;
            var designerDialogService = TemplateHelper.LoadFromTemplate<IDialogService>(dialogServiceTemplate);
            this.GetServiceOwner().Do(serviceOwner => {
                var service = (ServiceBase)designerDialogService;
                service.Attach(serviceOwner);
                if (designerDialogService?.ShowDialog(MessageButton.OKCancel, ReportDesignerStringId.DataSource_ConfigureConnection.GetString(), viewModel) == MessageResult.OK) 
                {
                    // Saves the connection through the registered IConnectionStorageService, or
                    // through a new ConnectionStorageService when none is registered.
                    // DataComponentCreator decides whether the connection should be saved.
                    designer.ServicesRegistry.GetCustomizationService<IConnectionStorageService>()
                        .Return(x => x, () => new ConnectionStorageService()).Do(x => DataComponentCreator.SaveConnectionIfShould((IDataComponentModelWithConnection)viewModel.DataSourceModel, x));
                    // The connection is read from the view model after OK, so it reflects the
                    // user's edits.
                    var newConnection = ((ISqlDataConnectionModel)viewModel.DataSourceModel).DataConnection;
                    // Assigns the new connection inside a diagram transaction so the change can be
                    // undone.
                    SelectionActions.Execute(reportModel.Diagram, transaction => transaction.Execute(
                                              newConnection,
                                              newValue => AssignConnection(newValue, dataSource), 
                                              oldValue => AssignConnection(oldValue, dataSource))
                                          );
                    // Notifies all selection-model properties so bound editors show the new
                    // connection.
                    reportModel.Diagram.SelectionModel.RaisePropertyChanged("");
                }
                // The service is detached whichever way the dialog closes.
                service.Detach();
            });
        }

        /// <summary>
        /// Opens the bands collection editor for the designer's active document rather than for the
        /// selection.
        /// </summary>
        void RunBandsCollectionEditor() {
            DialogServiceHelper.DoWithDialogService(reportModel, GetTemplateByKey(ReportDesignerDialogThemeKeys.BandsCollectionEditorDialogServiceTemplate),
                new BandsCollectionEditorViewModel(ReportDesigner.GetDesigner(reportModel.Diagram).ActiveDocument));
        }

        /// <summary>
        /// Opens the pivot grid designer. When a pivot grid field is selected, its parent pivot
        /// grid is selected while the dialog runs, and the original item is selected again after
        /// the dialog returns.
        /// </summary>
        void RunPivotGridDesigner() {
            // Single() throws unless exactly one item is selected; CanRunPivotGridDesigner
            // enforces that for command-driven calls.
            DiagramItem diagramItem = reportModel.Diagram.SelectedItems.Single();
            DiagramItem selectedItem = null;
            if(diagramItem is XRPivotGridDiagramItem) {
                selectedItem = diagramItem;
            } else if(diagramItem is XRPivotGridFieldDiagramItem) {
                // A field's parent is used only if it is a DiagramItem; otherwise selectedItem
                // stays null.
                selectedItem = diagramItem.ParentItem() as DiagramItem;
            }
            // Returns when the selected item is neither a pivot grid nor a pivot grid field.
            if(selectedItem == null) return;
            reportModel.Diagram.SelectItem(selectedItem);

            DialogServiceHelper.DoWithDialogService(reportModel,
                GetTemplateByKey(ReportDesignerDialogThemeKeys.PivotGridDesignerDialogServiceTemplate),
                new ReportModelViewModel(reportModel), false);

            // Restores the item that was selected before the command, which is the field itself
            // when a field started the command.
            reportModel.Diagram.SelectItem(diagramItem);
        }

        /// <summary>
        /// Allows the pivot grid designer for exactly one selected item that is a pivot grid or a
        /// pivot grid field; zero or two selected items give false.
        /// </summary>
        bool CanRunPivotGridDesigner() {
            ReadOnlyCollection<DiagramItem> selected = reportModel.Diagram.SelectedItems;
            if(selected.Count != 1) return false;
            DiagramItem diagramItem = selected.Single();
            return diagramItem is XRPivotGridDiagramItem || diagramItem is XRPivotGridFieldDiagramItem;
        }

        /// <summary>
        /// Opens the watermark dialog with a view model wrapping the whole report model.
        /// </summary>
        void RunWatermarkEditor() {
            DialogServiceHelper.DoWithDialogService(reportModel,
                GetTemplateByKey(ReportDesignerDialogThemeKeys.WatermarkDialogServiceTemplate),
                new ReportModelViewModel(reportModel));
        }

        /// <summary>
        /// Opens the chart designer for the selected chart, or for the chart that contains the
        /// selected element.
        /// </summary>
        void RunChartDesigner() {
            // When the selection is not a chart, its ancestors including itself are searched for
            // exactly one chart. SingleOrDefault gives null when there is none, and then no dialog
            // opens.
            var chartDiagramItem = reportModel.SelectedModel as XRChartDiagramItem ?? (reportModel.SelectedModel as IDiagramItem).With(x => x.GetParentsIncludingSelf().OfType<XRChartDiagramItem>().SingleOrDefault());
            if (chartDiagramItem != null) {
                DialogServiceHelper.DoWithDialogService(reportModel,
                    GetTemplateByKey(ReportDesignerDialogThemeKeys.ChartDesignerDialogServiceTemplate), new ChartDesignerWindowViewModel(reportModel, chartDiagramItem));
            }
        }

        /// <summary>
        /// Passes the selection model itself as the dialog's data, so the rich-text editor works on
        /// the current selection.
        /// </summary>
        void RunRichTextEditor() {
            DialogServiceHelper.DoWithDialogService(reportModel,
                GetTemplateByKey(ReportDesignerDialogThemeKeys.RichTextEditorDialogServiceTemplate),
                reportModel.Diagram.SelectionModel);
        }

        /// <summary>
        /// The window that owns the attached dialog services is the designer's active window for
        /// this report model.
        /// </summary>
        Window GetServiceOwner() { return ActiveWindowFinderBase<ReportDesignerActiveWindowFinder>.Instance.GetActiveWindow(reportModel); }

        /// <summary>
        /// Writes the selected chart's layout to an XML file chosen by the user; nothing happens
        /// when no chart item is found for the selection.
        /// </summary>
        void DoSaveChartLayout() {
            var chartDiagramItem = XRChartElementHelper.GetChartDiagramItem((IDiagramItem)reportModel.SelectedModel);
            if (chartDiagramItem == null)
                return;

            var chart = chartDiagramItem.XRObject.Chart;

            var designerUI = ReportDesigner.GetDesigner(reportModel.Diagram);
            designerUI.DoWithSaveFileDialogService(dialog => {
                dialog.Filter = "XML files(*.xml)|*.xml|All files (*.*)|*.*";
                // The smart-tag window is told not to close while the file dialog takes focus, and
                // the flag is set back after the dialog closes.
                SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = false;
                if(dialog.ShowDialog()) {
                    // FileMode.Create overwrites an existing file, and the using block closes the
                    // stream even if SaveLayout throws.
                    using(FileStream fl = new FileStream(dialog.GetFullFileName(), FileMode.Create)) {
                        chart.SaveLayout(fl);
                    }
                }
                SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = true;
            });
        }

        /// <summary>
        /// Loads a chart layout from a file by building a new chart item and swapping it in place
        /// of the selected chart, so the change is one undoable step.
        /// </summary>
        void DoLoadChartLayout() {
            var chartDiagramItem = XRChartElementHelper.GetChartDiagramItem((IDiagramItem)reportModel.SelectedModel);
            if (chartDiagramItem == null)
                return;

            // The original chart is never modified; the layout is loaded into a clone.
            XRChart originalChart = chartDiagramItem.XRObject;
          
            var designerUI = ReportDesigner.GetDesigner(reportModel.Diagram);
            designerUI.DoWithOpenFileDialogService(dialog => {
                dialog.Filter = "XML files(*.xml)|*.xml|All files (*.*)|*.*";
                SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = false;
                if (dialog.ShowDialog()) {
                    try {
                        using (FileStream stream = new FileStream(dialog.GetFullFileName(), FileMode.Open, FileAccess.Read)) {
                            // If reading or LoadLayout throws, the catch below shows the message,
                            // and the diagram has not been touched yet because the swap comes
                            // later.
                            var newChart = XRChartElementHelper.CloneXRChart(originalChart);
                            newChart.Chart.LoadLayout(stream);

                            // Location and size are read before the swap and copied onto the new
                            // item, so the replacement keeps the old chart's place and bounds.
                            var oldLocation = XRDiagramItemProperties.ControlLocationFProperty.GetValue(chartDiagramItem);
                            var oldSize = XRDiagramItemProperties.ControlSizeFProperty.GetValue(chartDiagramItem);

                            // The factory creates the diagram item that wraps the cloned chart.
                            var newChartDiagramItem = (XRChartDiagramItem)reportModel.Factory.GetModel(newChart);
                            XRDiagramItemProperties.ControlLocationFProperty.SetValue(newChartDiagramItem, oldLocation);
                            XRDiagramItemProperties.ControlSizeFProperty.SetValue(newChartDiagramItem, oldSize);
                            // Removal and insertion under the same parent run in one transaction,
                            // so undo restores the original chart. Afterwards the selection is set
                            // to the new item instead of the removed one.
                            SelectionActions.Execute(reportModel.Diagram, transaction => {
                                var parent = chartDiagramItem.ParentItem();
                                AddRemoveDiagramItemActions.RemoveItem(transaction, chartDiagramItem);
                                AddRemoveDiagramItemActions.AddItem(transaction, newChartDiagramItem, parent);
                            }, restoreSelectionInfo: RestoreSelectionInfo.RestoreSpecificItems(newChartDiagramItem));
                        }
                    } catch (Exception exception) {
                        // Any failure, including reading the file, is shown as a warning with a
                        // chart-localizer caption; the layout is not applied.
                        designerUI.DoWithMessageBoxService(x => x.ShowMessage(exception.Message, ChartLocalizer.GetString(ChartStringId.DataSourceError), MessageButton.OK, MessageIcon.Warning));
                    }
                }
                SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = true;
            });
        }

        /// <summary>
        /// Loads RTF, DOCX, TXT or HTML content into the primary selection's Rtf property through
        /// one undoable transaction.
        /// </summary>
        void DoLoadFile(IReportDesignerUI designerUI) {
            FileDialogFilterCollection filters = new FileDialogFilterCollection();
            string[] filterNames = new string[] {
                XtraRichEditLocalizer.GetString(XtraRichEditStringId.FileDialogRichTextFiles),
                XtraRichEditLocalizer.GetString(XtraRichEditStringId.FileDialogMicrosoftWordDocuments),
                XtraRichEditLocalizer.GetString(XtraRichEditStringId.FileDialogTextFiles),
                XtraRichEditLocalizer.GetString(XtraRichEditStringId.FileDialogHTMLFiles)
            };
            // Parallel to filterNames: entry i supplies the extensions for name i. For example,
            // index 3 pairs the HTML caption with both html and htm.
            string[][] filterExtensions = new string[][] {
                new string[] { "rtf" },
                new string[] { "docx" },
                new string[] { "txt" },
                new string[] { "html", "htm" }
            };
            // Both arrays have four entries, so the loop adds four filters in caption order.
            for (int i = 0; i < filterNames.Length; i++)
                filters.Add(new FileDialogFilter(filterNames[i], filterExtensions[i]));
            designerUI.DoWithOpenFileDialogService(dialog => {
                dialog.Filter = filters.CreateFilterString();
                SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = false;
                if(dialog.ShowDialog()) {
                    // A temporary XRRichText loads and converts the file, and its Rtf text becomes
                    // the new property value.
                    DevExpress.XtraReports.UI.XRRichText richText = new DevExpress.XtraReports.UI.XRRichText();
                    try {
                        // Sets the Rtf property on PrimarySelection through the diagram's undo
                        // manager, so the load can be undone.
                        richText.LoadFile(dialog.GetFullFileName());
                        (reportModel.Diagram.UndoManager as ITransactionBase).Execute(transaction =>
                            DiagramPropertyActions.SetItemProperty(transaction, PrimarySelection, richText.Rtf, XRDiagramItemProperties.RtfProperty),
                            true);
                        // Redraws the render layer so the new content appears at once.
                        reportModel.Diagram.InvalidateRenderLayer();
                    } catch(Exception x) {
                        // A file that fails to load is reported in an error box, and the property
                        // keeps its old value.
                        designerUI.DoWithMessageBoxService(service => service.ShowMessage(x.Message, ReportDesignerStringId.Error.GetString(), MessageButton.OK, MessageIcon.Error));
                    }
                }
                SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = true;
            });
        }

        /// <summary>
        /// Builds the SQL connection editor's view model from a fresh model holding the source's
        /// current connection.
        /// </summary>
        SqlConnectionConfigurationEditorViewModel CreateViewModel(SqlDataSource dataSource, ReportDesigner designer) {
            IDataSourceModel model = new DataSourceModel();
            ((ISqlDataConnectionModel)model).DataConnection = dataSource.Connection;
            // The data-source customization service is replaced with a connection-configuration
            // one, and the DB schema provider may be replaced as well.
            var services = new ObservableCollection<EntryBase>(
                designer.ServicesRegistry.ReplaceDataSourceCustomizationService(x => new ConnectionConfigurationCustomizationService())
                .OptionallyReplaceDBSchemaProviderInstance()) {
                    // Also registers a ConnectionConfigurationCustomizationService as
                    // IWizardCustomizationService in the same collection.
                    new InstanceEntry { ServiceType = typeof(IWizardCustomizationService), Instance = new ConnectionConfigurationCustomizationService() }
                };
            var viewModel = new SqlConnectionConfigurationEditorViewModel(services, designer.DataSourceWizardSettings, model);
            return viewModel;
        }

        /// <summary>
        /// Splits the selected table cells using the column count, row count and merge option from
        /// a dialog. The command's CanExecute guarantees a non-empty, all-cell selection.
        /// </summary>
        void DoSplitCells() {
            // The cells are captured before the dialog opens, and the same list is later passed to
            // the split.
            List<XRTableCell> selectedCells = reportModel.Diagram.SelectedItems.Select(x => x.GetXRObject<XRTableCell>()).ToList();
            SplitCellsEditorViewModel editorViewModel = SplitCellsEditorViewModel.Create(selectedCells);

            // Only OK applies the split; the view model's values are read after the dialog closes.
            var result = DialogServiceHelper.DoWithDialogServiceWithResult(reportModel,
                GetTemplateByKey(ReportDesignerDialogThemeKeys.SplitTableCellsEditorDialogTemplate), editorViewModel);
            if (result == MessageResult.OK) {
                // The split runs as a data-modification transaction, so undo reverts every added
                // or removed cell and every changed weight and row span at once.
                SelectionActions.Execute(reportModel.Diagram,
                        transaction => SplitTableCells(selectedCells, editorViewModel.ColumnCount,
                             editorViewModel.RowCount, editorViewModel.MergeCellsBeforeSplit, transaction),
                             TransactionContext.DataModification, null, 
                             restoreSelectionInfo: null);
            }
        }

        /// <summary>
        /// Takes the table from the first cell, so cells is expected to be non-empty and to lie in
        /// one table.
        /// </summary>
        XRTableCell[] SplitTableCells(IEnumerable<XRTableCell> cells, int columnCount, int rowCount, bool mergeBeforeSplit, ITransaction transaction) {
            XRTable table = cells.First().Table;
            // BeginInit and EndInit bracket all the edits so the table handles the batch of
            // structural changes together.
            table.BeginInit();

            // Cells spanning several rows bring in the cells merged under them, so the split
            // covers the full rows that the span occupies.
            List<XRTableCell> cellsForProcess = new List<XRTableCell>(cells);
            foreach(XRTableCell cell in cells) {
                if(cell.RowSpan > 1)
                    cellsForProcess.AddRange(RowSpanHelper.GetMergedCells(cell));
            }

            // mergeBeforeSplit chooses between rebuilding the selection as one grid and splitting
            // each cell on its own.
            var resultCells = mergeBeforeSplit ?
                MergeAndSplit(cellsForProcess, columnCount, rowCount, transaction) :
                SplitCellsCore(cellsForProcess, columnCount, rowCount, transaction);

            table.EndInit();
            return resultCells;
        }

        /// <summary>
        /// Splits each cell into columnCount cells of equal weight. For example, a cell of weight 1
        /// and columnCount 3 gains two new cells, and all three get weight 0.333.
        /// </summary>
        XRTableCell[] SplitCellsCore(IEnumerable<XRTableCell> cells, int columnCount, int rowCount, ITransaction transaction) {
            List<XRTableCell> resultCells = new List<XRTableCell>();
            // Groups cells by row and orders the rows top to bottom by their Y bound.
            var lines = cells.GroupBy(cell => cell.Row).OrderBy(group => group.Key.BoundsF.Y);
            foreach(var line in lines) {
                foreach(XRTableCell cell in line) {
                    List<XRTableCell> processingCells = new List<XRTableCell>();
                    processingCells.Add(cell);

                    // The weight is computed from the original cell before AdjustCellsWeight
                    // changes it, and it is then assigned to all columnCount cells.
                    double weight = cell.Weight / columnCount;
                    // With columnCount 1 this loop does not run, and the cell only has its weight
                    // set to its own value.
                    for(int i = 1; i < columnCount; i++) {
                        XRTableCell newCell = line.Key.CreateCell();
                        // AdjustCellsWeight gives the new cell weight taken from the original;
                        // SetWeight below then overwrites both with the equal share.
                        TableCommandsHelper.AdjustCellsWeight(cell, newCell, false, true);
                        var parentItem = (XRTableRowDiagramItem)reportModel.Factory.GetModel(line.Key);
                        var newModel = reportModel.Diagram.ItemFactory(newCell);
                        // Each new cell is inserted at the original cell's index in its row.
                        AddRemoveDiagramItemActions.AddItem(transaction, newModel, parentItem, cell.Index);
                        // The new cell takes the original cell's row span, so a split of a
                        // spanning cell still spans.
                        SetRowSpan(newCell, cell.RowSpan, transaction);
                        processingCells.Add(newCell);
                    }
                    foreach(XRTableCell newCell in processingCells) {
                        SetWeight(newCell, weight, transaction);
                    }
                    resultCells.AddRange(processingCells);
                }
            }
            // rowCount is only compared with 1 here, and no rows are added. With more than one
            // row, every resulting cell's span is reset to 1.
            if(rowCount > 1) {
                foreach(XRTableCell cell in resultCells) {
                    SetRowSpan(cell, 1, transaction);
                }
            }
            return resultCells.ToArray();
        }

        /// <summary>
        /// Rebuilds the selected block as a grid of columnCount cells per row with equal weights,
        /// keeping the first cells in each row and adding or removing cells at the end.
        /// </summary>
        XRTableCell[] MergeAndSplit(IEnumerable<XRTableCell> cells, int columnCount, int rowCount, ITransaction transaction) {
            List<XRTableCell> resultCells = new List<XRTableCell>();
            var lines = cells.GroupBy(cell => cell.Row).OrderBy(group => group.Key.BoundsF.Y);
            // rowSpan counts the distinct rows in the selection; it becomes the span of the top
            // row when rowCount is 1.
            int rowSpan = lines.Count();
            // The width comes from the top row only. For example, two rows of two cells of weight
            // 1 with columnCount 3 give 2 / 3, about 0.667 per cell.
            double weight = lines.First().Sum(cell => cell.Weight) / columnCount;
            foreach(var line in lines) {
                // Keeps at most columnCount cells per row and clears any row span on them.
                IEnumerable<XRTableCell> takenCells = line.Take(columnCount);
                foreach(XRTableCell takenCell in takenCells) {
                    SetRowSpan(takenCell, 1, transaction);
                    resultCells.Add(takenCell);
                }
                // A positive diff means the row needs more cells; zero or negative means it has
                // enough or too many.
                int diff = columnCount - line.Count();
                if(diff > 0) {
                    for(int i = 0; i < diff; i++) {
                        // Each added cell is inserted at the index of the row's last grouped cell,
                        // with weight adjusted from that cell.
                        XRTableCell newCell = line.Key.CreateCell();
                        XRTableCell cell = line.Last();
                        TableCommandsHelper.AdjustCellsWeight(cell, newCell, false, true);
                        var parentItem = (XRTableRowDiagramItem)reportModel.Factory.GetModel(line.Key);
                        var newModel = reportModel.Diagram.ItemFactory(newCell);
                        AddRemoveDiagramItemActions.AddItem(transaction, newModel, parentItem, cell.Index);
                        resultCells.Add(newCell);
                    }
                } else {
                    // Removes the trailing cells. For example, with 5 cells and columnCount 3,
                    // diff is -2, so elements 3 and 4 are removed.
                    for(int i = diff; i < 0; i++) {
                        var model = reportModel.Factory.GetModel(line.ElementAt(line.Count() + i));
                        AddRemoveDiagramItemActions.RemoveItem(transaction, model);
                    }
                }
            }
            // Every kept or added cell gets the same weight, so all rows of the rebuilt block have
            // equal column widths.
            foreach(XRTableCell cell in resultCells) {
                SetWeight(cell, weight, transaction);
            }
            // With rowCount 1 and a selection taller than one row, the top row's cells span all
            // the selected rows. For example, 3 rows give each top cell a span of 3.
            if(rowCount == 1 && rowSpan > rowCount) {
                IGrouping<XRTableRow, XRTableCell> firstLine = resultCells.GroupBy(cell => cell.Row).OrderBy(group => group.Key.BoundsF.Y).First();
                foreach(XRTableCell cell in firstLine) {
                    SetRowSpan(cell, rowSpan, transaction);
                }
            }

            return resultCells.ToArray();
        }

        /// <summary>
        /// Skips the transaction step when the span already matches, so no change is recorded.
        /// </summary>
        void SetRowSpan(XRTableCell cell, int rowSpan, ITransaction transaction) {
            if(cell.RowSpan != rowSpan) {
                var cellModel = reportModel.Factory.GetModel(cell);
                DiagramPropertyActions.SetItemProperty(transaction, cellModel, rowSpan, XRDiagramItemProperties.RowSpanProperty);
            }
        }
        /// <summary>
        /// Always records the weight change, even when the value is unchanged.
        /// </summary>
        void SetWeight(XRTableCell cell, double weight, ITransaction transaction) {
            var cellModel = reportModel.Factory.GetModel(cell);
            DiagramPropertyActions.SetItemProperty(transaction, cellModel, weight, XRDiagramItemProperties.WeightProperty);
        }

        /// <summary>
        /// Looks up a dialog template in the current theme by key; the result may be null when the
        /// theme has no such resource.
        /// </summary>
        DataTemplate GetTemplateByKey(ReportDesignerDialogThemeKeys dialogServiceTemplateKey) {
            return reportModel.Diagram.FindResourceByThemeKey<ReportDesignerDialogThemeKeysExtension, ReportDesignerDialogThemeKeys, DataTemplate>(dialogServiceTemplateKey);
        }

        /// <summary>
        /// Opens the style sheet dialog with a view model wrapping the report model.
        /// </summary>
        void RunStyleSheetEditor() {
            DialogServiceHelper.DoWithDialogService(reportModel,
                GetTemplateByKey(ReportDesignerDialogThemeKeys.StyleSheetDialogServiceTemplate),
                new ReportModelViewModel(reportModel));
        }
    }
}
