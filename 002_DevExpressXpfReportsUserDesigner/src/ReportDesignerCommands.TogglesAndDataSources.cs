/*
 * Implements designer commands that flip report, snapping, character-comb and Excel source
 * settings, and that open dialogs for data sources, queries, expressions, relations, parameters
 * and calculated fields in the active document. Command bodies call AssertAttached before touching
 * Designer.ActiveDocument, then act either on its ReportModel or on the diagram SelectionModel,
 * which reads and writes a property across the selected items. Changes routed through the diagram
 * UndoManager become single undoable steps, while several toggles write straight through the
 * selection model. The Can methods mostly defer to CanExecuteCore, adding selection checks where a
 * command fits only certain items.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public partial class ReportDesignerCommands : BindableBase, ICommandScopeAnalyzer {
		/// <summary>
		/// The model stores Landscape rather than portrait, so the flag is inverted:
		/// SetPageOrientation(true) writes Landscape = false inside one undo transaction.
		/// </summary>
		protected virtual void SetPageOrientation(bool portrait) {
			AssertAttached();
			XtraReportDiagramItem reportDiagram = Designer.ActiveDocument.ReportModel;
			reportDiagram.Diagram.UndoManager.Execute(transaction => {
				DiagramPropertyActions.SetItemProperty(transaction, reportDiagram, !portrait, XRDiagramItemProperties.LandscapeProperty);
			});
		}
		protected virtual void ToggleSnapToLines() {
			AssertAttached();
			// The action runs only when snappingModeLocker is not already locked, so a snapping
			// toggle reached while another is running does nothing.
			snappingModeLocker.DoLockedActionIfNotLocked(() => {
				XtraReportDiagramItem reportModel = Designer.ActiveDocument.ReportModel;
				var actualMode = reportModel.XRObject.SnappingMode;
				// SnappingMode is tested and changed bit by bit, so only SnapLines flips and other
				// bits survive: SnapLines|SnapToGrid becomes SnapToGrid, and SnapToGrid becomes
				// SnapToGrid|SnapLines.
				bool removeSnapToLine = (actualMode & SnappingMode.SnapLines) > 0;
				if (removeSnapToLine) actualMode &= ~SnappingMode.SnapLines;
				else actualMode |= SnappingMode.SnapLines;
				reportModel.Diagram.UndoManager.Execute(transaction => {
					DiagramPropertyActions.SetItemProperty(transaction, reportModel, actualMode, XRDiagramItemProperties.SnappingModeProperty);
				});
			});
		}
		protected virtual void ToggleSnapToGrid() {
			AssertAttached();
			snappingModeLocker.DoLockedActionIfNotLocked(() => {
				XtraReportDiagramItem reportModel = Designer.ActiveDocument.ReportModel;
				var actualMode = reportModel.XRObject.SnappingMode;
				// Mirrors ToggleSnapToLines for the SnapToGrid bit: SnapLines becomes
				// SnapLines|SnapToGrid, and SnapToGrid alone becomes no snapping bits at all.
				bool removeSnapToGrid = (actualMode & SnappingMode.SnapToGrid) > 0;
				if (removeSnapToGrid) actualMode &= ~SnappingMode.SnapToGrid;
				else actualMode |= SnappingMode.SnapToGrid;
				reportModel.Diagram.UndoManager.Execute(transaction => {
					DiagramPropertyActions.SetItemProperty(transaction, reportModel, actualMode, XRDiagramItemProperties.SnappingModeProperty);
				});
			});
		}
		protected virtual bool CanToggleSnapping() {
			return CanExecuteCore();
		}
		protected virtual void ToggleCharacterCombAutoWidth() {
			AssertAttached();
			var currentValue = Designer.ActiveDocument.Diagram.SelectionModel.GetPropertyValueCore((XRCharacterComb x) => x.CellSizeMode);
			ToggleCellSizeMode(SizeMode.AutoWidth);
		}
		protected virtual void ToggleCharacterCombAutoHeight() {
			AssertAttached();
			ToggleCellSizeMode(SizeMode.AutoHeight);
		}
		/// <summary>
		/// Toggles against the selection's current CellSizeMode: when it already equals the
		/// requested mode it falls back to Custom, otherwise the requested mode is set. With
		/// AutoHeight current, asking for AutoWidth sets AutoWidth; asking again sets Custom.
		/// </summary>
		void ToggleCellSizeMode(SizeMode value) {
			characterCombAutoSizeLocker.DoLockedActionIfNotLocked(() =>
				Designer.ActiveDocument.Diagram.SelectionModel.SetPropertyValueCore((XRCharacterComb x) => x.CellSizeMode,
					(SizeMode)Designer.ActiveDocument.Diagram.SelectionModel.GetPropertyValueCore((XRCharacterComb x) => x.CellSizeMode) == value ? SizeMode.Custom : value));
		}
		/// <summary>
		/// Enabled only when every selected item is a character comb diagram item; All also returns
		/// true for an empty selection.
		/// </summary>
		protected virtual bool CanToggleCharacterCombCellSizeMode() {
			return CanExecuteCore()
				&& Designer.ActiveDocument.Diagram.SelectedItems.All(x => x is XRCharacterCombDiagramItem);
		}
		/// <summary>
		/// The option is addressed by a property path that ToggleReportShowWarnings resolves
		/// against the report root item.
		/// </summary>
		void ToggleShowExportWarnings() {
			ToggleReportShowWarnings("DesignerOptions.ShowExportWarnings");
		}
		protected virtual bool CanToggleShowExportWarnings() {
			return CanExecuteCore();
		}
		void ToggleShowPrintingWarnings() {
			ToggleReportShowWarnings("DesignerOptions.ShowPrintingWarnings");
		}
		protected virtual bool CanToggleShowPrintingWarnings() {
			return CanExecuteCore();
		}
		/// <summary>
		/// Selects the root item so the path resolves against the report itself, flips the boolean,
		/// raises a change for DesignerOptions so bound views refresh, then puts back the selection
		/// captured beforehand.
		/// </summary>
		void ToggleReportShowWarnings(string path) {
			AssertAttached();
			if(Designer.ActiveDocument == null)
				return;
			var lastItems = Designer.ActiveDocument.Diagram.SelectedItems;
			Designer.ActiveDocument.Diagram.SelectItem(Designer.ActiveDocument.Diagram.RootItem, DevExpress.Diagram.Core.ModifySelectionMode.ReplaceSelection);
			var data = PropertyData.GetPropertyData(Designer.ActiveDocument.Diagram.SelectionModel, path);
			if(data == null)
				return;
			var currentValue = (bool)data.PropertyValue;
			var newValue = !currentValue;
			// The value is written through the property descriptor on the resolved component
			// rather than through the UndoManager.
			data.PropertyDescriptor.SetValue(data.Component, newValue);
			Designer.ActiveDocument.Diagram.SelectionModel.RaisePropertyChanged(Mvvm.Native.ExpressionHelper.GetPropertyName((XtraReport r) => r.DesignerOptions));
			Designer.ActiveDocument.Diagram.SelectItems(lastItems, DevExpress.Diagram.Core.ModifySelectionMode.ReplaceSelection);
		}
		protected void ToggleSkipHiddenColumns() {
			AssertAttached();
			ToggleExcelSourceOptionsProperty(x => x.SkipHiddenColumns);
		}
		protected void ToggleExcelDataSourceSkipHiddenRows() {
			AssertAttached();
			ToggleExcelSourceOptionsProperty(x => x.SkipHiddenRows);
		}
		protected void ToggleExcelDataSourceSkipEmptyRows() {
			AssertAttached();
			ToggleExcelSourceOptionsProperty(x => x.SkipEmptyRows);
		}
		protected void ToggleExcelDataSourceUseFirstRowAsHeader() {
			AssertAttached();
			ToggleExcelSourceOptionsProperty(x => x.UseFirstRowAsHeader);
		}
		/// <summary>
		/// Reads SourceOptions of the selected Excel data sources as a nested selection model, then
		/// writes the negation of the chosen boolean back through that same model.
		/// </summary>
		void ToggleExcelSourceOptionsProperty(System.Linq.Expressions.Expression<Func<DevExpress.DataAccess.Excel.ExcelSourceOptions, bool>> property) {
			var sourceOptions = (DevExpress.Diagram.Core.SelectionModel<DevExpress.DataAccess.Excel.ExcelSourceOptionsBase>)Designer.ActiveDocument.Diagram.SelectionModel.GetPropertyValueCore((DevExpress.DataAccess.Excel.ExcelDataSource x) => x.SourceOptions);
			var currentValue = (bool)sourceOptions.GetPropertyValueCore(property);
			sourceOptions.SetPropertyValueCore(property, !currentValue);
		}
		/// <summary>
		/// Returns before touching the selection when no wizard template is available. Otherwise
		/// each selected item is replaced by its nearest ancestor of the given type so the wizard
		/// targets that container, and the earlier selection is restored once the dialog closes.
		/// </summary>
		protected void SetDataSource(Type dataContainerType) {
			AssertAttached();
			var template = DesignerUI.ResourceProvider.GetDataSourceWizardDialogTemplate(Designer);
			if(template == null)
				return;
			var lastItems = Designer.ActiveDocument.Diagram.SelectedItems;
			Designer.ActiveDocument.Diagram.SelectItems(lastItems.Select(x => GetOwnerByType(x, dataContainerType)).ToArray());
			var reportModel = Designer.ActiveDocument.ReportModel;
			reportModel.DoWithDialogService(template,
				new Editors.PropertyContentViewModel(new Editors.Native.DataSourcePropertyEditorViewModel(new ReportDesignerParameterService(reportModel), reportModel.DataSourceWizardExtensions, Designer.ServicesRegistry, Designer.With(x => x.DataSourceWizardSettings))),
				closeButtonVisible: true);
			Designer.ActiveDocument.Diagram.SelectItems(lastItems);
		}
		/// <summary>
		/// Matches the exact runtime type, so subclasses of dataContainerType are passed over; an
		/// item that matches returns itself, otherwise the search climbs ParentItem links.
		/// </summary>
		private static DevExpress.Diagram.Core.IDiagramItem GetOwnerByType(DevExpress.Diagram.Core.IDiagramItem diagramItem, Type dataContainerType) {
			return diagramItem.GetType() == dataContainerType ? diagramItem : GetOwnerByType(diagramItem.ParentItem(), dataContainerType);
		}
		/// <summary>
		/// Only a confirmed dialog changes anything; the chosen file's directory and name are
		/// joined into a full path and assigned as FileName on the selected Excel data sources.
		/// </summary>
		protected void RunEditSourceDialog() {
			AssertAttached();
			((IReportDesignerUI)Designer).DoWithOpenFileDialogService(dialog => {
				dialog.Filter = DevExpress.DataAccess.Native.FileNameFilterStrings.ExcelCsv;
				if(dialog.ShowDialog())
					Designer.ActiveDocument.Diagram.SelectionModel.SetPropertyValueCore((DevExpress.DataAccess.Excel.ExcelDataSource x) => x.FileName, Path.Combine(dialog.File.DirectoryName, dialog.File.Name));
			});
		}
		bool CanRunDataSourceWizard() {
			return CanExecuteCore();
		}
		/// <summary>
		/// Unlike SetDataSource, this builds fresh ReportDataSourceWizardExtensions for the model
		/// and leaves the selection untouched.
		/// </summary>
		protected void RunDataSourceWizard() {
			AssertAttached();
			var model = Designer.ActiveDocument.ReportModel;
			var content = new Editors.PropertyContentViewModel(new Editors.Native.DataSourcePropertyEditorViewModel(new ReportDesignerParameterService(model), new Native.ReportExtensions.ReportDataSourceWizardExtensions(model), Designer.ServicesRegistry, Designer.With(x => x.DataSourceWizardSettings)));
			model.DoWithDialogService(DesignerUI.ResourceProvider.GetDataSourceWizardDialogTemplate(Designer),
				content, closeButtonVisible: true);
		}
		/// <summary>
		/// The field is named through the report's designer host before its diagram item exists,
		/// added under the report model in one undo transaction, and selected so the calculated
		/// fields dialog opens on it.
		/// </summary>
		void AddNewCalculatedField() {
			AssertAttached();
			var diagram = Designer.ActiveDocument.Diagram;
			var calcFieldDiagramItem = diagram.ItemFactory(new CalculatedField().AssignName((Native.ReportExtensions.DesignSite.DesignerHost)Designer.ActiveDocument.ReportModel.DesignerHost));
			diagram.UndoManager.Execute((t) => t.AddItem(calcFieldDiagramItem, Designer.ActiveDocument.ReportModel));
			diagram.SelectItem(calcFieldDiagramItem);
			Designer.ActiveDocument.ReportModel.DoWithDialogService(DesignerUI.ResourceProvider.GetCalculatedFieldsDialogTemplate(Designer),
				new ReportModelViewModel(Designer.ActiveDocument.ReportModel),
				closeButtonVisible: true);
		}
		protected virtual bool CanAddNewCalculatedField() {
			return CanExecuteCore();
		}
		/// <summary>
		/// The collection editor works on the "EditableQueries" entry of the diagram's selection
		/// tools model.
		/// </summary>
		protected void RunManageQueriesEditor() {
			AssertAttached();
			Designer.ActiveDocument.ReportModel.DoWithDialogService(DesignerUI.ResourceProvider.GetManageQueriesDialogTemplate(Designer),
				new Editors.PropertyContentViewModel(new Editors.Native.CollectionPropertyEditorViewModel(Designer.ActiveDocument.ReportModel, Designer.ActiveDocument.Diagram.SelectionToolsModel["EditableQueries"])),
				closeButtonVisible: true);
		}
		/// <summary>
		/// parseDevExpressSumOnly is true only for an XRLabel with a running summary whose path
		/// ends in BeforePrintText; any other component gives false. In ExpressionsAdvanced mode
		/// the event name is the first path segment, so "PrintOnPage.Text" yields "PrintOnPage";
		/// otherwise it is "BeforePrint".
		/// </summary>
		DevExpress.XtraReports.Native.ExpressionEditor.ExpressionEditorSettings CreateExpressionSettings(XtraReportDiagramItem model, string propertyPath, Type resultType, XRControl component) {
			var parseDevExpressSumOnly = (component as XRLabel).Return(x => x.Summary.Running != SummaryRunning.None && propertyPath.EndsWith("BeforePrintText"), () => false);
			string sourceType = model.DataBindingMode == DataBindingMode.ExpressionsAdvanced ? propertyPath.Split('.').First() : "BeforePrint";
			var editedItem = (XRControl)model.SelectedModel.XRObject;
			return DevExpress.XtraReports.Native.ExpressionEditor.ExpressionEditorSettings.CreateForExpressionBinding(resultType, parseDevExpressSumOnly, propertyPath, sourceType, editedItem, model.DataBindingMode);
		}
		/// <summary>
		/// The expression editor gets a data container built from the selected item when it is a
		/// report, or from the report it belongs to otherwise.
		/// </summary>
		protected void RunExpressionEditor(Editors.Native.ExpressionData expressionData) {
			AssertAttached();
			var model = Designer.ActiveDocument.ReportModel;
			PropertyData propertyData = PropertyData.GetPropertyData(Designer.ActiveDocument.Diagram.SelectionModel, expressionData.SelectedPropertyPath);
			var selectedItem = model.Diagram.SelectionModel.GetUnderlyingXRObject<XRControl>();
			DevExpress.XtraReports.Expressions.Native.ReportExpressionDataContainer dataContainer = new DevExpress.XtraReports.Expressions.Native.ReportExpressionDataContainer((selectedItem as XtraReportBase)
				.Return(x => x, () => selectedItem.Report));
			DevExpress.XtraReports.Native.ExpressionEditor.ExpressionEditorSettings settings = CreateExpressionSettings(model, expressionData.SelectedPropertyPath, expressionData.ResultType, selectedItem);
			var context = DevExpress.XtraReports.Native.ExpressionEditor.ExpressionEditorContextFactoryCore.CreateDefault(selectedItem, dataContainer, settings, new ExpressionEditor.Native.ExpressionEditorColorProvider(), null);
			Editors.Native.ExpressionPropertyEditorData data = new Editors.Native.ExpressionPropertyEditorData() {
				ReportModel = model,
				SelectedComponent = dataContainer,
				ExpressionEditorContext = context,
				Value = (string)propertyData.PropertyValue
			};
			// The dialog edits data.Value, and the property is written back only when the result
			// is OK; Cancel leaves it as it was.
			if(model.DoWithDialogServiceWithResult(DesignerUI.ResourceProvider.GetSetExpressionDialogTemplate(Designer), data, null, Mvvm.MessageButton.OKCancel) == Mvvm.MessageResult.OK) {
				propertyData.PropertyValue = data.Value;
			}
		}
		/// <summary>
		/// Finds the active window for the model; the caller falls back to the model itself when
		/// none is returned.
		/// </summary>
		static Window GetServiceOwner(XtraReportDiagramItem reportModel) {
			return Printing.Native.ActiveWindowFinderBase<ReportDesignerActiveWindowFinder>.Instance.GetActiveWindow(reportModel);
		}
		/// <summary>
		/// Runs only when the selected object is a SqlDataSource. The dialog service is loaded from
		/// a template, attached to an owner for the run and detached at the end.
		/// </summary>
		protected void RunManageRelationsEditor() {
			AssertAttached();
			var reportModel = Designer.ActiveDocument.ReportModel;
			var sqlDataSource = reportModel.SelectedModel.XRObject as DevExpress.DataAccess.Sql.SqlDataSource;
			if(sqlDataSource == null)
				return;
			var wndService = DevExpress.Xpf.Core.Native.TemplateHelper.LoadFromTemplate<DevExpress.Mvvm.IDialogService>(DesignerUI.ResourceProvider.GetMasterDetailDialogTemplate(Designer));
			FrameworkElement owner = (FrameworkElement)GetServiceOwner(reportModel) ?? reportModel;
			(wndService as Mvvm.UI.ServiceBase).Do(y => y.Attach(owner));
			var dialogService = new DataAccess.MasterDetailDialogAccessor(x => x(wndService));
			var runner = new DataAccess.Native.Editors.MasterDetailRunner(dialogService,
				new DataAccess.MessageBoxAccessor(DesignerUI.DoWithMessageBoxService), Designer.DataSourceWizardSettings.SqlWizardSettings.LegacyMasterDetailEditor);
			DevExpress.DataAccess.Native.Sql.MasterDetail.MasterDetailModel masterDetailModel = new DevExpress.DataAccess.Native.Sql.MasterDetail.MasterDetailModel(sqlDataSource.Relations);
			DevExpress.DataAccess.Native.Sql.MasterDetail.MasterDetailRunnerContext context = new DevExpress.DataAccess.Native.Sql.MasterDetail.MasterDetailRunnerContext(sqlDataSource);
			// When the runner reports a confirmed edit, the relation change is recorded as one
			// undo step whose apply and revert callbacks both go through UpdateMasterDetailModel.
			if(runner.Run(masterDetailModel, context)) {
				Designer.ActiveDocument.Diagram.UndoManager.Execute(transaction =>
					transaction.Execute(masterDetailModel,
						newValue => UpdateMasterDetailModel(newValue, sqlDataSource),
						oldValue => UpdateMasterDetailModel(oldValue, sqlDataSource)));
			}
			(wndService as Mvvm.UI.ServiceBase).Do(y => y.Detach());
		}
		/// <summary>
		/// Builds a model from the current relations before clearing them, then fills the relations
		/// from the given model and returns the model built first.
		/// </summary>
		DevExpress.DataAccess.Native.Sql.MasterDetail.MasterDetailModel UpdateMasterDetailModel(DevExpress.DataAccess.Native.Sql.MasterDetail.MasterDetailModel masterDetailModel, DevExpress.DataAccess.Sql.SqlDataSource sqlDataSource) {
			DevExpress.DataAccess.Native.Sql.MasterDetail.MasterDetailModel result = new DevExpress.DataAccess.Native.Sql.MasterDetail.MasterDetailModel(sqlDataSource.Relations);
			sqlDataSource.Relations.Clear();
			sqlDataSource.Relations.AddRange(masterDetailModel);
			return result;
		}
		/// <summary>
		/// Opens the add-parameter dialog over a view model wrapping the active report model.
		/// </summary>
		void AddNewParameter() {
			AssertAttached();
			Designer.ActiveDocument.ReportModel.DoWithDialogService(DesignerUI.ResourceProvider.GetAddNewParameterDialogTemplate(Designer),
				new ReportModelViewModel(Designer.ActiveDocument.ReportModel),
				closeButtonVisible: true);
		}
		protected virtual bool CanAddNewParameter() {
			return CanExecuteCore();
		}
		void ExtractStyle() {
			AssertAttached();
			var xrControlDiagramItem = Designer.ActiveDocument.ReportModel.SelectedModel as XRControlDiagramItem;
			xrControlDiagramItem.ExtractStyle();
		}
		/// <summary>
		/// Disabled when there is no active document or more than one selected item; otherwise the
		/// diagram decides whether styles are supported. CanExecuteCore is not consulted here.
		/// </summary>
		protected virtual bool CanExtractStyle() {
			AssertAttached();
			if(Designer.ActiveDocument == null || Designer.ActiveDocument.Diagram.SelectedItems.Count > 1)
				return false;
			return Designer.ActiveDocument.Diagram.IsStylesSupported();
		}
	}
}
