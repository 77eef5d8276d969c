/*
 * Exposes the report designer's editing, layout, data, style, page, chart, pivot grid and gauge
 * commands as bindable ICommand properties. Every command property works the same way: it looks up
 * a stored IDelegateCommand in the commands dictionary, using a key from DiagramCommandsBase or
 * XRDiagramCommands. If the dictionary lacks that key, reading the property throws
 * KeyNotFoundException. Typed properties also cast the stored command to ICommand<T>, so a stored
 * object without that interface throws InvalidCastException at read time. Four Can... flags report
 * whether text and color formatting applies, and each depends only on the designer's
 * ActiveDocument being non-null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Reports.UserDesigner.Services;
using DevExpress.Diagram.Core;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.Design;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Commands;
using DevExpress.XtraReports.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public partial class ReportDesignerCommands : BindableBase, ICommandScopeAnalyzer {
		/// <summary>
		/// Maps diagram command keys to the delegate commands that the properties hand out. Its key
		/// type is DiagramCommandBase, so keys from DiagramCommandsBase and from XRDiagramCommands
		/// share this one map. The field is readonly, which fixes only the dictionary reference;
		/// entries can still be added or replaced, and every getter reads the current entry.
		/// </summary>
		readonly Dictionary<DiagramCommandBase, IDelegateCommand> commands;
		/// <summary>
		/// Lazy&lt;T&gt; defers building the style add/remove actions until Value is first read,
		/// and then reuses that single instance.
		/// </summary>
		readonly Lazy<Native.StylesAddRemoveActions> styleAddRemoveAction;
		/// <summary>
		/// Browsable(false) hides the flag from property grids, and EditorBrowsable(Never) hides it
		/// from code completion, yet both still allow data binding. The flag is true only while an
		/// active document is open, so text formatting is unavailable in an empty designer.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool CanSetTextProperties { get { return Designer.ActiveDocument != null; } }
		/// <summary>
		/// Uses the same rule as CanSetTextProperties: true exactly when Designer.ActiveDocument is
		/// non-null.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool CanSetForegroundColor { get { return Designer.ActiveDocument != null; } }
		/// <summary>
		/// Background color is allowed under the same active-document check.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool CanSetBackgroundColor { get { return Designer.ActiveDocument != null; } }
		/// <summary>
		/// Border color is allowed under the same active-document check.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool CanSetBorderColor { get { return Designer.ActiveDocument != null; } }
		/// <summary>
		/// Only this class can set Designer. The Can... flags and DesignerUI all dereference it, so
		/// while it is null, reading any of them throws NullReferenceException.
		/// </summary>
		public ReportDesigner Designer { get; private set; }
		/// <summary>
		/// Returns the same designer object, seen through the native UI interface. This only
		/// compiles because ReportDesigner converts implicitly to INativeReportDesignerUI.
		/// </summary>
		Native.INativeReportDesignerUI DesignerUI { get { return Designer; } }
		/// <summary>
		/// The untyped getters do a fresh dictionary lookup on every read, so a binding gets
		/// whichever instance is stored under the key at that moment.
		/// </summary>
		public ICommand CancelCommand { get { return commands[DiagramCommandsBase.CancelCommand]; } }
		public ICommand DeleteCommand { get { return commands[DiagramCommandsBase.DeleteCommand]; } }
		public ICommand CopyCommand { get { return commands[DiagramCommandsBase.CopyCommand]; } }
		public ICommand PasteCommand { get { return commands[DiagramCommandsBase.PasteCommand]; } }
		public ICommand CutCommand { get { return commands[DiagramCommandsBase.CutCommand]; } }
		public ICommand SelectAllCommand { get { return commands[DiagramCommandsBase.SelectAllCommand]; } }
		/// <summary>
		/// The public names say Document, while the keys say File; for example, OpenDocumentCommand
		/// reads the OpenFileCommand entry.
		/// </summary>
		public ICommand OpenDocumentCommand { get { return commands[DiagramCommandsBase.OpenFileCommand]; } }
		public ICommand NewDocumentCommand { get { return commands[DiagramCommandsBase.NewFileCommand]; } }
		public ICommand SaveDocumentCommand { get { return commands[DiagramCommandsBase.SaveFileCommand]; } }
		public ICommand SaveDocumentAsCommand { get { return commands[DiagramCommandsBase.SaveFileAsCommand]; } }
		/// <summary>
		/// Closing takes its key from XRDiagramCommands, whereas new, open and save use the
		/// DiagramCommandsBase file keys.
		/// </summary>
		public ICommand CloseDocumentCommand { get { return commands[XRDiagramCommands.CloseDocumentCommand]; } }
		public ICommand SetVerticalAlignmentCommand { get { return commands[DiagramCommandsBase.SetVerticalAlignmentCommand]; } }
		public ICommand SetHorizontalAlignmentCommand { get { return commands[DiagramCommandsBase.SetHorizontalAlignmentCommand]; } }
		public ICommand IncreaseFontSizeCommand { get { return commands[DiagramCommandsBase.IncreaseFontSizeCommand]; } }
		public ICommand DecreaseFontSizeCommand { get { return commands[DiagramCommandsBase.DecreaseFontSizeCommand]; } }
		public ICommand ToggleFontBoldCommand { get { return commands[DiagramCommandsBase.ToggleFontBoldCommand]; } }
		public ICommand ToggleFontUnderlineCommand { get { return commands[DiagramCommandsBase.ToggleFontUnderlineCommand]; } }
		public ICommand ToggleFontItalicCommand { get { return commands[DiagramCommandsBase.ToggleFontItalicCommand]; } }
		public ICommand ToggleFontStrikethroughCommand { get { return commands[DiagramCommandsBase.ToggleFontStrikethroughCommand]; } }
		/// <summary>
		/// The four z-order properties each read their own key. Front and back move to an end of
		/// the order, while forward and backward come as separate entries.
		/// </summary>
		public ICommand BringToFrontCommand { get { return commands[DiagramCommandsBase.BringToFrontCommand]; } }
		public ICommand BringForwardCommand { get { return commands[DiagramCommandsBase.BringForwardCommand]; } }
		public ICommand SendToBackCommand { get { return commands[DiagramCommandsBase.SendToBackCommand]; } }
		public ICommand SendBackwardCommand { get { return commands[DiagramCommandsBase.SendBackwardCommand]; } }
		/// <summary>
		/// Undo and Redo are two separate entries, and each is read on its own.
		/// </summary>
		public ICommand UndoCommand { get { return commands[DiagramCommandsBase.UndoCommand]; } }
		public ICommand RedoCommand { get { return commands[DiagramCommandsBase.RedoCommand]; } }
		public ICommand EditCommand { get { return commands[DiagramCommandsBase.EditCommand]; } }
		public ICommand FitToPageCommand { get { return commands[DiagramCommandsBase.FitToPageCommand]; } }
		/// <summary>
		/// The snapping and no-snap moves use separate keys, so a caller can choose one or the
		/// other per gesture.
		/// </summary>
		public ICommand MoveSelectionCommand { get { return commands[DiagramCommandsBase.MoveSelectionCommand]; } }
		public ICommand MoveSelectionNoSnapCommand { get { return commands[DiagramCommandsBase.MoveSelectionNoSnapCommand]; } }
		public ICommand SelectPrevItemCommand { get { return commands[DiagramCommandsBase.SelectPrevItemCommand]; } }
		public ICommand SelectNextItemCommand { get { return commands[DiagramCommandsBase.SelectNextItemCommand]; } }
		/// <summary>
		/// From here on, every key comes from XRDiagramCommands and not from DiagramCommandsBase.
		/// </summary>
		public ICommand ExitCommand { get { return commands[XRDiagramCommands.ExitCommand]; } }
		public ICommand AlignToGridCommand { get { return commands[XRDiagramCommands.AlignToGridCommand]; } }
		public ICommand AlignLeftCommand { get { return commands[XRDiagramCommands.AlignLeftCommand]; } }
		public ICommand AlignVerticalCentersCommand { get { return commands[XRDiagramCommands.AlignVerticalCentersCommand]; } }
		public ICommand AlignRightCommand { get { return commands[XRDiagramCommands.AlignRightCommand]; } }
		public ICommand AlignTopCommand { get { return commands[XRDiagramCommands.AlignTopCommand]; } }
		public ICommand AlignHorizontalCentersCommand { get { return commands[XRDiagramCommands.AlignHorizontalCentersCommand]; } }
		public ICommand AlignBottomCommand { get { return commands[XRDiagramCommands.AlignBottomCommand]; } }
		/// <summary>
		/// The three size-to-control variants and size-to-grid each map to a separate key.
		/// </summary>
		public ICommand SizeToGridCommand { get { return commands[XRDiagramCommands.SizeToGridCommand]; } }
		public ICommand SizeToControlWidthCommand { get { return commands[XRDiagramCommands.SizeToControlWidthCommand]; } }
		public ICommand SizeToControlHeightCommand { get { return commands[XRDiagramCommands.SizeToControlHeightCommand]; } }
		public ICommand SizeToControlCommand { get { return commands[XRDiagramCommands.SizeToControlCommand]; } }
		/// <summary>
		/// The vertical and horizontal spacing groups each have four operations: make equal,
		/// increase, decrease and concatenate. Every operation has its own key.
		/// </summary>
		public ICommand VerticalSpaceMakeEqualCommand { get { return commands[XRDiagramCommands.VerticalSpaceMakeEqualCommand]; } }
		public ICommand VerticalSpaceIncreaseCommand { get { return commands[XRDiagramCommands.VerticalSpaceIncreaseCommand]; } }
		public ICommand VerticalSpaceDecreaseCommand { get { return commands[XRDiagramCommands.VerticalSpaceDecreaseCommand]; } }
		public ICommand VerticalSpaceConcatenateCommand { get { return commands[XRDiagramCommands.VerticalSpaceConcatenateCommand]; } }
		public ICommand HorizontalSpaceMakeEqualCommand { get { return commands[XRDiagramCommands.HorizontalSpaceMakeEqualCommand]; } }
		public ICommand HorizontalSpaceIncreaseCommand { get { return commands[XRDiagramCommands.HorizontalSpaceIncreaseCommand]; } }
		public ICommand HorizontalSpaceDecreaseCommand { get { return commands[XRDiagramCommands.HorizontalSpaceDecreaseCommand]; } }
		public ICommand HorizontalSpaceConcatenateCommand { get { return commands[XRDiagramCommands.HorizontalSpaceConcatenateCommand]; } }
		public ICommand CenterHorizontallyCommand { get { return commands[XRDiagramCommands.CenterHorizontallyCommand]; } }
		public ICommand CenterVerticallyCommand { get { return commands[XRDiagramCommands.CenterVerticallyCommand]; } }
		public ICommand FitBoundsToContainerCommand { get { return commands[XRDiagramCommands.FitBoundsToContainerCommand]; } }
		public ICommand RunDataSourceWizardCommand { get { return commands[XRDiagramCommands.RunDataSourceWizardCommand]; } }
		/// <summary>
		/// The stored command is cast to ICommand&lt;Type&gt;, so a caller passes a Type as the
		/// parameter. The cast runs on every read and throws if the stored object does not
		/// implement that interface.
		/// </summary>
		public ICommand<Type> SetDataSourceCommand { get { return (ICommand<Type>)commands[XRDiagramCommands.SetDataSourceCommand]; } }
		/// <summary>
		/// These four Excel-source commands are private, so only code in this partial class can
		/// reach them. Their property names add Excel to keys that lack it.
		/// </summary>
		ICommand RunExcelEditSourceDialogCommand { get { return commands[XRDiagramCommands.RunEditSourceDialogCommand]; } }
		ICommand ToggleExcelSkipEmptyRowsCommand { get { return commands[XRDiagramCommands.ToggleSkipEmptyRowsCommand]; } }
		ICommand ToggleExcelSkipHiddenColumnsCommand { get { return commands[XRDiagramCommands.ToggleSkipHiddenColumnsCommand]; } }
		ICommand ToggleExcelSkipHiddenRowsCommand { get { return commands[XRDiagramCommands.ToggleSkipHiddenRowsCommand]; } }
		/// <summary>
		/// The first-row-as-header toggle is public, unlike the other Excel-source toggles above
		/// it.
		/// </summary>
		public ICommand ToggleUseFirstRowAsHeaderCommand { get { return commands[XRDiagramCommands.ToggleUseFirstRowAsHeaderCommand]; } }
		public ICommand AddNewCalculatedFieldCommand { get { return commands[XRDiagramCommands.AddNewCalculatedFieldCommand]; } }
		public ICommand RunManageQueriesEditorCommand { get { return commands[XRDiagramCommands.RunManageQueriesEditorCommand]; } }
#pragma warning disable
		public ICommand<ExpressionData> RunExpressionEditorCommand { get { return (ICommand<ExpressionData>)commands[XRDiagramCommands.RunExpressionEditorCommand]; } }
#pragma warning restore
		public ICommand RunManageRelationsEditorCommand { get { return commands[XRDiagramCommands.RunManageRelationsEditorCommand]; } }
		public ICommand AddNewParameterCommand { get { return commands[XRDiagramCommands.AddNewParameterCommand]; } }
		public ICommand ExtractStyleCommand { get { return commands[XRDiagramCommands.ExtractStyleCommand]; } }
		public ICommand ClearFormattingCommand { get { return commands[XRDiagramCommands.ClearFormattingCommand]; } }
		public ICommand RemoveDuplicateStylesCommand { get { return commands[XRDiagramCommands.RemoveDuplicateStylesCommand]; } }
		/// <summary>
		/// The stored command is cast to ICommand&lt;string&gt;, but the property's declared type
		/// is plain ICommand. The cast therefore only checks the type at read time, and callers
		/// still see an untyped command.
		/// </summary>
		public ICommand RemoveStyleCommand { get { return (ICommand<string>)commands[XRDiagramCommands.RemoveStyleCommand]; } }
		/// <summary>
		/// Uses the same runtime-only ICommand&lt;string&gt; check as RemoveStyleCommand, and
		/// callers still see an untyped command.
		/// </summary>
		public ICommand CloneStyleCommand { get { return (ICommand<string>)commands[XRDiagramCommands.CloneStyleCommand]; } }
		/// <summary>
		/// Also checked as ICommand&lt;string&gt; at read time and returned as plain ICommand.
		/// </summary>
		public ICommand SelectControlsWithStyleCommand { get { return (ICommand<string>)commands[XRDiagramCommands.SelectControlsWithStyleCommand]; } }
		public ICommand PageSetupCommand { get { return commands[XRDiagramCommands.PageSetupCommand]; } }
		/// <summary>
		/// The property names say Margins, plural, while the keys say PageMargin; each preset reads
		/// its own entry.
		/// </summary>
		public ICommand PageMarginsNormalCommand { get { return commands[XRDiagramCommands.PageMarginNormalCommand]; } }
		public ICommand PageMarginsNarrowCommand { get { return commands[XRDiagramCommands.PageMarginNarrowCommand]; } }
		public ICommand PageMarginsModerateCommand { get { return commands[XRDiagramCommands.PageMarginModerateCommand]; } }
		public ICommand PageMarginsWideCommand { get { return commands[XRDiagramCommands.PageMarginWideCommand]; } }
		/// <summary>
		/// Portrait and landscape are separate entries and are not one command with a parameter.
		/// </summary>
		public ICommand PageOrientationPortraitCommand { get { return commands[XRDiagramCommands.PageOrientationPortraitCommand]; } }
		public ICommand PageOrientationLandscapeCommand { get { return commands[XRDiagramCommands.PageOrientationLandscapeCommand]; } }
		public ICommand ToggleSnapToLinesCommand { get { return commands[XRDiagramCommands.ToggleSnapToLinesCommand]; } }
		public ICommand ToggleSnapToGridCommand { get { return commands[XRDiagramCommands.ToggleSnapToGridCommand]; } }
		public ICommand EditChartSeriesCommand { get { return commands[XRDiagramCommands.EditChartSeriesCommand]; } }
		/// <summary>
		/// The parameter is a chart ViewType from the XtraCharts namespace imported above.
		/// </summary>
		public ICommand<ViewType> AddChartSeriesCommand { get { return (ICommand<ViewType>)commands[XRDiagramCommands.AddChartSeriesCommand]; } }
		public ICommand RemoveChartSeriesCommand { get { return commands[XRDiagramCommands.RemoveChartSeriesCommand]; } }
		public ICommand EditChartAnnotationsCommand { get { return commands[XRDiagramCommands.EditChartAnnotationsCommand]; } }
		public ICommand AddChartTextAnnotationCommand { get { return commands[XRDiagramCommands.AddChartTextAnnotationCommand]; } }
		public ICommand AddChartImageAnnotationCommand { get { return commands[XRDiagramCommands.AddChartImageAnnotationCommand]; } }
		public ICommand RemoveChartAnnotationCommand { get { return commands[XRDiagramCommands.RemoveChartAnnotationCommand]; } }
		/// <summary>
		/// The parameter is a Tuple of a string and an int, checked by a cast when the property is
		/// read.
		/// </summary>
		public ICommand<Tuple<string, int>> SetChartAppearanceCommand { get { return (ICommand<Tuple<string, int>>)commands[XRDiagramCommands.SetChartAppearanceCommand]; } }
		/// <summary>
		/// The parameter is a palette given as a string.
		/// </summary>
		public ICommand<string> SetChartPaletteCommand { get { return (ICommand<string>)commands[XRDiagramCommands.SetChartPaletteCommand]; } }
		/// <summary>
		/// Each of the eight pivot grid print toggles reads its own key, and none of them takes a
		/// parameter.
		/// </summary>
		public ICommand TogglePivotGridPrintHorizontalLinesCommand { get { return commands[XRDiagramCommands.TogglePivotGridPrintHorizontalLinesCommand]; } }
		public ICommand TogglePivotGridPrintVerticalLinesCommand { get { return commands[XRDiagramCommands.TogglePivotGridPrintVerticalLinesCommand]; } }
		public ICommand TogglePivotGridPrintFilterHeadersCommand { get { return commands[XRDiagramCommands.TogglePivotGridPrintFilterHeadersCommand]; } }
		public ICommand TogglePivotGridPrintDataHeadersCommand { get { return commands[XRDiagramCommands.TogglePivotGridPrintDataHeadersCommand]; } }
		public ICommand TogglePivotGridPrintColumnHeadersCommand { get { return commands[XRDiagramCommands.TogglePivotGridPrintColumnHeadersCommand]; } }
		public ICommand TogglePivotGridPrintRowHeadersCommand { get { return commands[XRDiagramCommands.TogglePivotGridPrintRowHeadersCommand]; } }
		public ICommand TogglePivotGridPrintRepeatColumnsCommand { get { return commands[XRDiagramCommands.TogglePivotGridPrintRepeatColumnsCommand]; } }
		public ICommand TogglePivotGridPrintRepeatRowsCommand { get { return commands[XRDiagramCommands.TogglePivotGridPrintRepeatRowsCommand]; } }
		/// <summary>
		/// The parameter type is object, so the cast accepts any argument, and the stored command
		/// must interpret it.
		/// </summary>
		public ICommand<object> AddPivotGridFieldCommand { get { return (ICommand<object>)commands[XRDiagramCommands.AddPivotGridFieldCommand]; } }
		public ICommand RemovePivotGridFieldCommand { get { return commands[XRDiagramCommands.RemovePivotGridFieldCommand]; } }
		public ICommand ToggleCharacterCombAutoHeightCommand { get { return commands[XRDiagramCommands.ToggleCharacterCombAutoHeightCommand]; } }
		public ICommand ToggleCharacterCombAutoWidthCommand { get { return commands[XRDiagramCommands.ToggleCharacterCombAutoWidthCommand]; } }
		/// <summary>
		/// The gauge and sparkline types are written with full namespaces because their namespaces
		/// are not among the usings.
		/// </summary>
		public ICommand<DevExpress.XtraGauges.Core.Customization.DashboardGaugeStyle> SetGaugeViewStyleCommand { get { return (ICommand<DevExpress.XtraGauges.Core.Customization.DashboardGaugeStyle>)commands[XRDiagramCommands.SetGaugeViewStyleCommand]; } }
		public ICommand<DevExpress.Sparkline.SparklineViewType> SetSparklineViewTypeCommand { get { return (ICommand<DevExpress.Sparkline.SparklineViewType>)commands[XRDiagramCommands.SetSparklineViewTypeCommand]; } }
		public ICommand ToggleShowExportWarningsCommand { get { return commands[XRDiagramCommands.ToggleShowExportWarningsCommand]; } }
		public ICommand ToggleShowPrintingWarningsCommand { get { return commands[XRDiagramCommands.ToggleShowPrintingWarningsCommand]; } }
		public ICommand EditFavoritePropertiesCommand { get { return commands[XRDiagramCommands.EditFavoritePropertiesCommand]; } }
		/// <summary>
		/// Bindings must use the property name as spelled here, which differs from its key's name,
		/// ToggleBorderSideCommand.
		/// </summary>
		public ICommand ToogleBorderSideCommand { get { return commands[XRDiagramCommands.ToggleBorderSideCommand]; } }
	}
}
