/*
 * Builds the table that maps each diagram command key to the delegate command that runs it. A
 * lookup by key then gives both the action method of this class and, where one is passed, its
 * can-execute check. Entries with a type argument receive a typed command parameter: an alignment,
 * a direction, a type, an enum value, a string, a tuple or a plain object. Entries created without
 * a check report that they can always run. The table is created and filled only inside the
 * constructor, so it is complete as soon as construction returns.
 */
using System;
using System.Collections.Generic;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Locker = DevExpress.Xpf.Core.Locker;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public partial class ReportDesignerCommands : BindableBase, ICommandScopeAnalyzer {
		/// <summary>
		/// Relays are held per instance in a list that starts empty; the field is readonly, so the
		/// list reference stays fixed while its contents may change.
		/// </summary>
		readonly List<CommandEventRelay> commandEventRelays = new List<CommandEventRelay>();
		/// <summary>
		/// Two separate guards, one for snapping mode and one for character comb auto sizing, so
		/// holding one never blocks the other; both are readonly and live as long as the instance.
		/// </summary>
		readonly Locker snappingModeLocker = new Locker();
		readonly Locker characterCombAutoSizeLocker = new Locker();
		/// <summary>
		/// Registers every command in a fixed order of plain assignments. Because the dictionary
		/// indexer overwrites an existing key instead of throwing, a key listed twice would keep
		/// only its last command, with no error.
		/// </summary>
		public ReportDesignerCommands() {
			// The style actions object is not built here: Lazy<T> with no arguments runs its
			// parameterless constructor on the first read of Value, and by default only one thread
			// does that work.
			styleAddRemoveAction = new System.Lazy<Native.StylesAddRemoveActions>();
            // Keys are DiagramCommandBase instances, so a lookup finds an entry only when it is
            // given the same key object or one that compares equal to it.
            commands = new Dictionary<DiagramCommandBase, IDelegateCommand>();
			// The standard editing commands from here on use the DevExpress DelegateCommand
			// constructor with false as the last argument. That turns off WPF CommandManager
			// requerying, so their enabled state is re-read only when CanExecuteChanged is raised
			// for them.
			commands[DiagramCommandsBase.CancelCommand] = new DelegateCommand(Cancel, CanCancel, false);
			commands[DiagramCommandsBase.DeleteCommand] = new DelegateCommand(Delete, CanDelete, false);
			commands[DiagramCommandsBase.CopyCommand] = new DelegateCommand(Copy, CanCopy, false);
			commands[DiagramCommandsBase.PasteCommand] = new DelegateCommand(Paste, CanPaste, false);
			commands[DiagramCommandsBase.CutCommand] = new DelegateCommand(Cut, CanCut, false);
			commands[DiagramCommandsBase.SelectAllCommand] = new DelegateCommand(SelectAll, CanSelectAll, false);
			commands[DiagramCommandsBase.OpenFileCommand] = new DelegateCommand(OpenDocument, CanOpenDocument, false);
			commands[DiagramCommandsBase.NewFileCommand] = new DelegateCommand(NewDocument, CanNewDocument, false);
			commands[DiagramCommandsBase.SaveFileCommand] = new DelegateCommand(SaveDocument, CanSaveDocument, false);
			commands[DiagramCommandsBase.SaveFileAsCommand] = new DelegateCommand(SaveDocumentAs, CanSaveDocumentAs, false);
			// Close is keyed on the report-specific command set rather than the shared diagram
			// set, but is built the same way as the file commands around it.
			commands[XRDiagramCommands.CloseDocumentCommand] = new DelegateCommand(CloseDocument, CanCloseDocument, false);
			// The generic form makes the bound command parameter a VerticalAlignment, which is
			// handed to SetVerticalAlignment and CanSetVerticalAlignment. The next line does the
			// same with TextAlignment for horizontal alignment.
			commands[DiagramCommandsBase.SetVerticalAlignmentCommand] = new DelegateCommand<System.Windows.VerticalAlignment>(SetVerticalAlignment, CanSetVerticalAlignment, false);
			commands[DiagramCommandsBase.SetHorizontalAlignmentCommand] = new DelegateCommand<System.Windows.TextAlignment>(SetHorizontalAlignment, CanSetHorizontalAlignment, false);
			commands[DiagramCommandsBase.IncreaseFontSizeCommand] = new DelegateCommand(IncreaseFontSize, CanIncreaseFontSize, false);
			commands[DiagramCommandsBase.DecreaseFontSizeCommand] = new DelegateCommand(DecreaseFontSize, CanDecreaseFontSize, false);
			commands[DiagramCommandsBase.ToggleFontBoldCommand] = new DelegateCommand(ToggleFontBold, CanToggleFontBold, false);
			commands[DiagramCommandsBase.ToggleFontUnderlineCommand] = new DelegateCommand(ToggleFontUnderline, CanToggleFontUnderline, false);
			commands[DiagramCommandsBase.ToggleFontItalicCommand] = new DelegateCommand(ToggleFontItalic, CanToggleFontItalic, false);
			commands[DiagramCommandsBase.ToggleFontStrikethroughCommand] = new DelegateCommand(ToggleFontStrikethrough, CanToggleFontStrikethrough, false);
			commands[DiagramCommandsBase.BringToFrontCommand] = new DelegateCommand(BringToFront, CanBringToFront, false);
			commands[DiagramCommandsBase.BringForwardCommand] = new DelegateCommand(BringForward, CanBringForward, false);
			commands[DiagramCommandsBase.SendToBackCommand] = new DelegateCommand(SendToBack, CanSendToBack, false);
			commands[DiagramCommandsBase.SendBackwardCommand] = new DelegateCommand(SendBackward, CanSendBackward, false);
			// Undo and redo are set up like any other command here; their availability comes only
			// from CanUndo and CanRedo.
			commands[DiagramCommandsBase.UndoCommand] = new DelegateCommand(Undo, CanUndo, false);
			commands[DiagramCommandsBase.RedoCommand] = new DelegateCommand(Redo, CanRedo, false);
			commands[DiagramCommandsBase.EditCommand] = new DelegateCommand(Edit, CanEdit, false);
			commands[DiagramCommandsBase.FitToPageCommand] = new DelegateCommand(FitToPage, CanFitToPage, false);
			// The parameter is a Direction, so one command serves every arrow direction. The
			// no-snap variant on the next line takes the same parameter but has its own execute
			// and can-execute methods.
			commands[DiagramCommandsBase.MoveSelectionCommand] = new DelegateCommand<Direction>(MoveSelection, CanMoveSelection, false);
			commands[DiagramCommandsBase.MoveSelectionNoSnapCommand] = new DelegateCommand<Direction>(MoveSelectionNoSnap, CanMoveSelectionNoSnap, false);
			// Moving to the previous or next item also has separate checks, so either end of a
			// sequence can disable one direction while the other stays on.
			commands[DiagramCommandsBase.SelectPrevItemCommand] = new DelegateCommand(SelectPrevItem, CanSelectPrevItem, false);
			commands[DiagramCommandsBase.SelectNextItemCommand] = new DelegateCommand(SelectNextItem, CanSelectNextItem, false);
			// Exit is given no can-execute method, so the command treats it as always runnable.
			commands[XRDiagramCommands.ExitCommand] = new DelegateCommand(Exit, false);
			// From here the report-specific commands are made with DelegateCommandFactory.Create
			// and a final true argument instead of false, so they are set up differently from the
			// standard editing commands above.
			commands[XRDiagramCommands.AlignToGridCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AlignToGrid, CanAlignToGrid, true);
			commands[XRDiagramCommands.AlignLeftCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AlignLeft, CanAlignLeft, true);
			commands[XRDiagramCommands.AlignVerticalCentersCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AlignVerticalCenters, CanAlignVerticalCenters, true);
			commands[XRDiagramCommands.AlignRightCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AlignRight, CanAlignRight, true);
			commands[XRDiagramCommands.AlignTopCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AlignTop, CanAlignTop, true);
			commands[XRDiagramCommands.AlignHorizontalCentersCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AlignHorizontalCenters, CanAlignHorizontalCenters, true);
			commands[XRDiagramCommands.AlignBottomCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AlignBottom, CanAlignBottom, true);
			// The sizing commands follow the same pattern, each with its own check, so each can be
			// enabled on its own for the current selection.
			commands[XRDiagramCommands.SizeToGridCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(SizeToGrid, CanSizeToGrid, true);
			commands[XRDiagramCommands.SizeToControlWidthCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(SizeToControlWidth, CanSizeToControlWidth, true);
			commands[XRDiagramCommands.SizeToControlHeightCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(SizeToControlHeight, CanSizeToControlHeight, true);
			commands[XRDiagramCommands.SizeToControlCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(SizeToControl, CanSizeToControl, true);
			// Spacing comes in four operations per axis (make equal, increase, decrease,
			// concatenate); this line starts the vertical set, and the horizontal set follows it.
			commands[XRDiagramCommands.VerticalSpaceMakeEqualCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(VerticalSpaceMakeEqual, CanVerticalSpaceMakeEqual, true);
			commands[XRDiagramCommands.VerticalSpaceIncreaseCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(VerticalSpaceIncrease, CanVerticalSpaceIncrease, true);
			commands[XRDiagramCommands.VerticalSpaceDecreaseCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(VerticalSpaceDecrease, CanVerticalSpaceDecrease, true);
			commands[XRDiagramCommands.VerticalSpaceConcatenateCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(VerticalSpaceConcatenate, CanVerticalSpaceConcatenate, true);
			commands[XRDiagramCommands.HorizontalSpaceMakeEqualCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(HorizontalSpaceMakeEqual, CanHorizontalSpaceMakeEqual, true);
			commands[XRDiagramCommands.HorizontalSpaceIncreaseCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(HorizontalSpaceIncrease, CanHorizontalSpaceIncrease, true);
			commands[XRDiagramCommands.HorizontalSpaceDecreaseCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(HorizontalSpaceDecrease, CanHorizontalSpaceDecrease, true);
			commands[XRDiagramCommands.HorizontalSpaceConcatenateCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(HorizontalSpaceConcatenate, CanHorizontalSpaceConcatenate, true);
			// Centering and fitting to the container close the layout group; every command in that
			// group has a matching can-execute method.
			commands[XRDiagramCommands.CenterHorizontallyCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(CenterHorizontally, CanCenterHorizontally, true);
			commands[XRDiagramCommands.CenterVerticallyCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(CenterVertically, CanCenterVertically, true);
			commands[XRDiagramCommands.FitBoundsToContainerCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(FitBoundsToContainer, CanFitBoundsToContainer, true);
			commands[XRDiagramCommands.RunDataSourceWizardCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(RunDataSourceWizard, CanRunDataSourceWizard, true);
			// The parameter is a System.Type passed to SetDataSource; with no check, the command
			// stays enabled whatever type is bound.
			commands[XRDiagramCommands.SetDataSourceCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<System.Type>(SetDataSource, true);
			// This editor and the four toggles after it have no can-execute method, so each is
			// always enabled.
			commands[XRDiagramCommands.RunEditSourceDialogCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(RunEditSourceDialog, true);
			commands[XRDiagramCommands.ToggleSkipEmptyRowsCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleExcelDataSourceSkipEmptyRows, true);
			commands[XRDiagramCommands.ToggleSkipHiddenColumnsCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleSkipHiddenColumns, true);
			commands[XRDiagramCommands.ToggleSkipHiddenRowsCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleExcelDataSourceSkipHiddenRows, true);
			commands[XRDiagramCommands.ToggleUseFirstRowAsHeaderCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleExcelDataSourceUseFirstRowAsHeader, true);
			// Adding a calculated field has a check, unlike the data source dialogs and toggles
			// just before it.
			commands[XRDiagramCommands.AddNewCalculatedFieldCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AddNewCalculatedField, CanAddNewCalculatedField, true);
			commands[XRDiagramCommands.RunManageQueriesEditorCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(RunManageQueriesEditor, true);
			// The command parameter is an ExpressionData object from the editors namespace, handed
			// straight to RunExpressionEditor.
			commands[XRDiagramCommands.RunExpressionEditorCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<Editors.Native.ExpressionData>(RunExpressionEditor, true);
			commands[XRDiagramCommands.RunManageRelationsEditorCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(RunManageRelationsEditor, true);
			commands[XRDiagramCommands.AddNewParameterCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AddNewParameter, CanAddNewParameter, true);
			// No final flag is passed here, unlike the entries around it, so the factory's default
			// for that argument applies to this command alone.
			commands[XRDiagramCommands.ExtractStyleCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ExtractStyle, CanExtractStyle);
			commands[XRDiagramCommands.PageSetupCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(RunPageSetup, CanRunPageSetup, true);
			// The four margin presets have no checks and take no parameter; each preset has its
			// own method, so nothing is passed as an argument.
			commands[XRDiagramCommands.PageMarginNormalCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(SetPageMarginNormal, true);
			commands[XRDiagramCommands.PageMarginNarrowCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(SetPageMarginNarrow, true);
			commands[XRDiagramCommands.PageMarginModerateCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(SetPageMarginModerate, true);
			commands[XRDiagramCommands.PageMarginWideCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(SetPageMarginWide, true);
			// One method serves both orientations: the portrait command calls
			// SetPageOrientation(true) and the landscape command on the next line calls
			// SetPageOrientation(false). Both lambdas capture only this instance.
			commands[XRDiagramCommands.PageOrientationPortraitCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(() => SetPageOrientation(true), true);
			commands[XRDiagramCommands.PageOrientationLandscapeCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(() => SetPageOrientation(false), true);
			// Both snapping toggles share CanToggleSnapping, so a change in that one check enables
			// or disables snap-to-lines and snap-to-grid together.
			commands[XRDiagramCommands.ToggleSnapToLinesCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleSnapToLines, CanToggleSnapping, true);
			commands[XRDiagramCommands.ToggleSnapToGridCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleSnapToGrid, CanToggleSnapping, true);
			commands[XRDiagramCommands.EditChartSeriesCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(EditChartSeries, CanEditChartSeries, true);
			// The parameter is an XtraCharts ViewType, so one command adds a series of whichever
			// view the bound parameter names.
			commands[XRDiagramCommands.AddChartSeriesCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<DevExpress.XtraCharts.ViewType>(AddChartSeries, CanAddChartSeries, true);
			commands[XRDiagramCommands.RemoveChartSeriesCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(RemoveChartSeries, CanRemoveChartSeries, true);
			commands[XRDiagramCommands.EditChartAnnotationsCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(EditChartAnnotations, CanEditChartAnnotations, true);
			commands[XRDiagramCommands.AddChartTextAnnotationCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AddChartTextAnnotation, CanAddChartTextAnnotation, true);
			commands[XRDiagramCommands.AddChartImageAnnotationCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AddChartImageAnnotation, CanAddChartImageAnnotation, true);
			commands[XRDiagramCommands.RemoveChartAnnotationCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(RemoveChartAnnotation, CanRemoveChartAnnotation, true);
			// The parameter is a Tuple of a string and an int, passed whole to both
			// SetChartAppearance and its check. The palette command on the next line takes a
			// single string.
			commands[XRDiagramCommands.SetChartAppearanceCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<Tuple<string, int>>(SetChartAppearance, CanSetChartAppearance, true);
			commands[XRDiagramCommands.SetChartPaletteCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<string>(SetChartPalette, CanSetChartPalette, true);
			// All eight pivot grid print toggles share CanTogglePivotGridOption, so they switch
			// between enabled and disabled as a group. They also omit the final flag, so the
			// factory default applies.
			commands[XRDiagramCommands.TogglePivotGridPrintHorizontalLinesCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(TogglePivotGridPrintHorizontalLines, CanTogglePivotGridOption);
			commands[XRDiagramCommands.TogglePivotGridPrintVerticalLinesCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(TogglePivotGridPrintVerticalLines, CanTogglePivotGridOption);
			commands[XRDiagramCommands.TogglePivotGridPrintFilterHeadersCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(TogglePivotGridPrintFilterHeaders, CanTogglePivotGridOption);
			commands[XRDiagramCommands.TogglePivotGridPrintDataHeadersCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(TogglePivotGridPrintDataHeaders, CanTogglePivotGridOption);
			commands[XRDiagramCommands.TogglePivotGridPrintColumnHeadersCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(TogglePivotGridPrintColumnHeaders, CanTogglePivotGridOption);
			commands[XRDiagramCommands.TogglePivotGridPrintRowHeadersCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(TogglePivotGridPrintRowHeaders, CanTogglePivotGridOption);
			commands[XRDiagramCommands.TogglePivotGridPrintRepeatColumnsCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(TogglePivotGridPrintRepeatColumns, CanTogglePivotGridOption);
			commands[XRDiagramCommands.TogglePivotGridPrintRepeatRowsCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(TogglePivotGridPrintRepeatRows, CanTogglePivotGridOption);
			// The field to add arrives untyped, as object; AddPivotGridField and
			// CanAddPivotGridField receive whatever the binding supplies.
			commands[XRDiagramCommands.AddPivotGridFieldCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<object>(AddPivotGridField, CanAddPivotGridField);
			// Removing a field takes no parameter and has its own check, separate from the add
			// command.
			commands[XRDiagramCommands.RemovePivotGridFieldCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(RemovePivotGridField, CanRemovePivotGridField);
			// Auto width and auto height share CanToggleCharacterCombCellSizeMode, so both are
			// enabled or disabled under the same condition.
			commands[XRDiagramCommands.ToggleCharacterCombAutoWidthCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleCharacterCombAutoWidth, CanToggleCharacterCombCellSizeMode);
			commands[XRDiagramCommands.ToggleCharacterCombAutoHeightCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleCharacterCombAutoHeight, CanToggleCharacterCombCellSizeMode);
			// The parameter is a DashboardGaugeStyle value, and the sparkline command on the next
			// line takes a SparklineViewType. In each case the enum value goes to both the setter
			// and its check.
			commands[XRDiagramCommands.SetGaugeViewStyleCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<DevExpress.XtraGauges.Core.Customization.DashboardGaugeStyle>(SetGaugeViewStyle, CanSetGaugeViewStyle);
			commands[XRDiagramCommands.SetSparklineViewTypeCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<DevExpress.Sparkline.SparklineViewType>(SetSparklineViewType, CanSetSparklineViewType);
			// The printing-warning and export-warning toggles have separate checks, so either one
			// can be disabled while the other is still available.
			commands[XRDiagramCommands.ToggleShowPrintingWarningsCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleShowPrintingWarnings, CanToggleShowPrintingWarnings);
			commands[XRDiagramCommands.ToggleShowExportWarningsCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ToggleShowExportWarnings, CanToggleShowExportWarnings);
			commands[XRDiagramCommands.EditFavoritePropertiesCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(EditFavoriteProperties, CanEditFavoriteProperties);
			// Removing duplicate styles and clearing formatting take no parameter and call their
			// Do-prefixed methods directly.
			commands[XRDiagramCommands.RemoveDuplicateStylesCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(DoRemoveDuplicateStyles, CanRemoveDuplicateStyles);
			commands[XRDiagramCommands.ClearFormattingCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(DoClearFormatting, CanClearFormatting);
			// The parameter is a BorderSide value, so one command toggles whichever border side
			// the binding passes.
			commands[XRDiagramCommands.ToggleBorderSideCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<DevExpress.XtraPrinting.BorderSide>(ToggleBorderSide, CanToggleBorderSide);
			// Clone, remove and select-with-style each take a string and share
			// CanExecuteStyleGalleryItemCommand, so all three are enabled for exactly the same
			// inputs.
			commands[XRDiagramCommands.CloneStyleCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<string>(DoCloneStyle, CanExecuteStyleGalleryItemCommand);
			commands[XRDiagramCommands.RemoveStyleCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<string>(DoRemoveStyle, CanExecuteStyleGalleryItemCommand);
            // Select-with-style is the last registration, so once this line runs the table is
            // complete and the constructor returns.
            commands[XRDiagramCommands.SelectControlsWithStyleCommand] = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<string>(DoSelectControlsWithStyle, CanExecuteStyleGalleryItemCommand);
		}
	}
}
