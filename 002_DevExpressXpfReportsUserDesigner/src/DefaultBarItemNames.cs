/*
 * Defines a fixed catalogue of string identifiers, each built at compile time by appending a short
 * literal to one shared private prefix, so every public value starts with the same text. The
 * constants are declared in runs by feature area: designer and edit commands, font and alignment,
 * layout and arrange, borders and page settings, then item-specific sets for sparklines, gauges,
 * text, character combs, tables, charts, pivot grids, shapes and bar codes, and finally page and
 * group names. The class holds no state and needs no call order; callers read the fields directly.
 */
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner {
	/// <summary>
	/// Being static, the class cannot be instantiated or inherited and only holds constants.
	/// Because every member is a const, C# copies each value into any referencing assembly at
	/// compile time, so editing a value here reaches already-built callers only after they are
	/// recompiled; in return, callers can use these fields in attribute arguments and switch case
	/// labels.
	/// </summary>
	public static class DefaultBarItemNames {
		/// <summary>
		/// Private by default, so it is exposed only through the concatenations below. Every public
		/// constant is Prefix plus a literal, so changing this text renames all of them at once and
		/// breaks anything that stored or typed the old full strings.
		/// </summary>
		const string Prefix = "DevExpress_Xpf_Reports_Ribbon_";
		/// <summary>
		/// The concatenation is folded at compile time into one literal, the prefix followed by
		/// rpDesigner, so no string is built at runtime.
		/// </summary>
		public const string DesignerPage = Prefix + "rpDesigner";
		public const string ReportGroup = Prefix + "rgReport";
		/// <summary>
		/// Worked example: Prefix plus bNew yields DevExpress_Xpf_Reports_Ribbon_bNew. Since the
		/// prefix is shared, two constants can only share a value if their suffixes are equal.
		/// </summary>
		public const string New = Prefix + "bNew";
		public const string Open = Prefix + "bOpen";
		public const string Save = Prefix + "bSave";
		public const string SaveAs = Prefix + "bSaveAs";
		public const string EditGroup = Prefix + "rgEdit";
		public const string ScriptEditGroup = Prefix + "rgScriptEdit";
		public const string ValidateScript = Prefix + "rgScriptValidate";
		public const string ScriptUndoRedoGroup = Prefix + "rgScriptUndoRedo";
		public const string Delete = Prefix + "bDelete";
		/// <summary>
		/// Each editing command from Delete to Redo comes in pairs, a plain value and one whose
		/// suffix inserts Script after b, for example bCut and bScriptCut, so the two sets never
		/// coincide and are told apart by that infix.
		/// </summary>
		public const string ScriptDelete = Prefix + "bScriptDelete";
		public const string Cut = Prefix + "bCut";
		public const string ScriptCut = Prefix + "bScriptCut";
		public const string Copy = Prefix + "bCopy";
		public const string ScriptCopy = Prefix + "bScriptCopy";
		public const string Paste = Prefix + "bPaste";
		public const string ScriptPaste = Prefix + "bScriptPaste";
		public const string Undo = Prefix + "bUndo";
		public const string ScriptUndo = Prefix + "bScriptUndo";
		public const string Redo = Prefix + "bRedo";
		public const string ScriptRedo = Prefix + "bScriptRedo";
		public const string FontGroup = Prefix + "rgFont";
		/// <summary>
		/// FontName through FontStrikeOut use the b suffix form, while FontGroup above uses rg, as
		/// every Group constant declared up to this point does.
		/// </summary>
		public const string FontName = Prefix + "bFontName";
		public const string FontSize = Prefix + "bFontSize";
		public const string Background = Prefix + "bBackground";
		public const string Foreground = Prefix + "bForeground";
		public const string FontBold = Prefix + "bFontBold";
		public const string FontItalic = Prefix + "bFontItalic";
		public const string FontUnderline = Prefix + "bFontUnderline";
		public const string FontStrikeOut = Prefix + "bFontStrikeOut";
		/// <summary>
		/// The two alignment selectors keep Hor and Vert in their suffixes, but their options drop
		/// it: TextHorAlignmentLeft resolves to bTextAlignLeft and TextVertAlignmentTop to
		/// bTextAlignTop. Searching values for TextHorAlign therefore finds only the selector, not
		/// its options.
		/// </summary>
		public const string TextHorAlignmentSelector = Prefix + "bTextHorAlignSelector";
		public const string TextHorAlignmentLeft = Prefix + "bTextAlignLeft";
		public const string TextHorAlignmentCenter = Prefix + "bTextAlignCenter";
		public const string TextHorAlignmentRight = Prefix + "bTextAlignRight";
		public const string TextHorAlignmentJustify = Prefix + "bTextAlignJustify";
		public const string TextVertAlignmentSelector = Prefix + "bTextVertAlignSelector";
		public const string TextVertAlignmentTop = Prefix + "bTextAlignTop";
		public const string TextVertAlignmentMiddle = Prefix + "bTextAlignMiddle";
		public const string TextVertAlignmentBottom = Prefix + "bTextAlignBottom";
		/// <summary>
		/// The element alignment commands after this group lack the Text part, so AlignLeft gives
		/// bAlignLeft while TextHorAlignmentLeft above gives bTextAlignLeft.
		/// </summary>
		public const string AlignmentGroup = Prefix + "rgAlignment";
		public const string AlignToGrid = Prefix + "bAlignToGrid";
		public const string FitBoundsToContainer = Prefix + "bFitBoundsToContainer";
		public const string AlignLeft = Prefix + "bAlignLeft";
		public const string AlignVerticalCenters = Prefix + "bAlignVerticalCenters";
		public const string AlignRight = Prefix + "bAlignRight";
		public const string AlignTop = Prefix + "bAlignTop";
		public const string AlignHorizontalCenters = Prefix + "bAlignHorizontalCenters";
		public const string AlignBottom = Prefix + "bAlignBottom";
		public const string LayoutGroup = Prefix + "rgLayout";
		public const string SizeToGrid = Prefix + "bSizeToGrid";
		public const string SizeToControlWidth = Prefix + "bSizeToControlWidth";
		public const string SizeToControlHeight = Prefix + "bSizeToControlHeight";
		public const string SizeToControl = Prefix + "bSizeToControl";
		/// <summary>
		/// The spacing commands form two parallel sets of four, vertical then horizontal, each
		/// ending in MakeEqual, Increase, Decrease and Concatenate, with the constant name repeated
		/// after b.
		/// </summary>
		public const string VerticalSpaceMakeEqual = Prefix + "bVerticalSpaceMakeEqual";
		public const string VerticalSpaceIncrease = Prefix + "bVerticalSpaceIncrease";
		public const string VerticalSpaceDecrease = Prefix + "bVerticalSpaceDecrease";
		public const string VerticalSpaceConcatenate = Prefix + "bVerticalSpaceConcatenate";
		public const string HorizontalSpaceMakeEqual = Prefix + "bHorizontalSpaceMakeEqual";
		public const string HorizontalSpaceIncrease = Prefix + "bHorizontalSpaceIncrease";
		public const string HorizontalSpaceDecrease = Prefix + "bHorizontalSpaceDecrease";
		public const string HorizontalSpaceConcatenate = Prefix + "bHorizontalSpaceConcatenate";
		public const string CenterHorizontally = Prefix + "bCenterHorizontally";
		public const string CenterVertically = Prefix + "bCenterVertically";
		public const string ArrangeGroup = Prefix + "rgArrange";
		/// <summary>
		/// Each arrange selector is declared ahead of its two options; its value adds Selector to
		/// the suffix, so bBringToFrontSelector and bBringToFront are distinct strings.
		/// </summary>
		public const string BringToFrontSelector = Prefix + "bBringToFrontSelector";
		public const string BringToFront = Prefix + "bBringToFront";
		public const string BringForward = Prefix + "bBringForward";
		public const string SendToBackSelector = Prefix + "bSendToBackSelector";
		public const string SendBackward = Prefix + "bSendBackward";
		public const string SendToBack = Prefix + "bSendToBack";
		public const string EditorsGroup = Prefix + "rgEditors";
		public const string PageSetup = Prefix + "bPageSetup";
		public const string Watermark = Prefix + "bWatermark";
		public const string ScriptingComponents = Prefix + "bScriptingComponents";
		public const string ScriptingEvents = Prefix + "bScriptingEvents";
		/// <summary>
		/// The suffix keeps the Group ending of the constant name, giving rgSelectScriptsGroup;
		/// ValidateGroup below follows the same form.
		/// </summary>
		public const string SelectScriptsGroup = Prefix + "rgSelectScriptsGroup";
		public const string PreviewPage = Prefix + "rpPreview";
		/// <summary>
		/// Separate from ChartAddNewDataSource and PivotGridAddNewDataSource further down, whose
		/// suffixes put the item name after b, so each resolves to its own string.
		/// </summary>
		public const string AddNewDataSource = Prefix + "bAddNewDataSource";
		public const string AddCalculatedFields = Prefix + "bAddCalculatedFields";
		public const string AddParameter = Prefix + "bAddParameter";
		public const string SnapToGrid = Prefix + "bSnapToGrid";
		public const string SnapLines = Prefix + "bSnapLines";
		public const string ValidateGroup = Prefix + "rgValidateGroup";
		/// <summary>
		/// Border constants run through all, none and each side, then color, width and dash style;
		/// every value here is b followed by the constant name.
		/// </summary>
		public const string BordersAll = Prefix + "bBordersAll";
		public const string BordersNone = Prefix + "bBordersNone";
		public const string BorderLeft = Prefix + "bBorderLeft";
		public const string BorderTop = Prefix + "bBorderTop";
		public const string BorderRight = Prefix + "bBorderRight";
		public const string BorderBottom = Prefix + "bBorderBottom";
		public const string BorderColor = Prefix + "bBorderColor";
		public const string BorderWidth = Prefix + "bBorderWidth";
		public const string BorderDashStyle = Prefix + "bBorderDashStyle";
		public const string ExtractStyle = Prefix + "bExtractStyle";
		public const string StyleGallery = Prefix + "bStyleGallery";
		public const string PaperKind = Prefix + "bPaperKind";
		public const string PageOrientation = Prefix + "bPageOrientation";
		public const string PageMargins = Prefix + "bPageMargins";
		public const string PageColor = Prefix + "bPageColor";
		public const string ShowExportWarnings = Prefix + "bShowExportWarnings";
		public const string ShowPrintingWarnings = Prefix + "bShowPrintingWarnings";
		public const string DrawWatermark = Prefix + "bDrawWatermark";
		public const string DrawGridLines = Prefix + "bDrawGridLines";
		public const string ZoomOut = Prefix + "bZoomOut";
		public const string Zoom = Prefix + "bZoom";
		public const string ZoomIn = Prefix + "bZoomIn";
		/// <summary>
		/// From here on, constants come in per-item blocks: a PageCategory whose suffix starts with
		/// rpc, one or more pages, groups, then the item's commands. Sparkline is the first block,
		/// followed by gauge, text, character comb, table, chart, pivot grid, shape and bar code in
		/// that order.
		/// </summary>
		public const string SparklinePageCategory = Prefix + "rpcSparkline";
		public const string SparklineDesignPage = Prefix + "rpSparklineDesign";
		public const string SparklineDesignDataGroup = Prefix + "rgSparklineDesignData";
		public const string SparklineDesignViewGroup = Prefix + "rgSparklineDesignView";
		public const string SparklineAddDataSource = Prefix + "bSparklineAddDataSource";
		public const string SparklineViewTypeGallery = Prefix + "bSparklineViewTypeGallery";
		public const string GaugePageCategory = Prefix + "rpcGauge";
		public const string GaugeDesignPage = Prefix + "rpGaugeDesign";
		public const string GaugeDesignViewGroup = Prefix + "rpGaugeDesignView";
		public const string GaugeDesignThemeGroup = Prefix + "rpGaugeDesignTheme";
		public const string GaugeGallery = Prefix + "bGaugeGallery";
		public const string GaugeLightTheme = Prefix + "bGaugeLightTheme";
		public const string GaugeDarkTheme = Prefix + "bGaugeDarkTheme";
		public const string TextPageCategory = Prefix + "rpcText";
		public const string TextPage = Prefix + "rpText";
		public const string TextDesignGroup = Prefix + "rgTextDesign";
		public const string TextBehaviorGroup = Prefix + "rgTextBehavior";
		public const string FitTextToBounds = Prefix + "bFitTextToBounds";
		public const string FitBoundsToText = Prefix + "bFitBoundsToText";
		public const string LabelAutoWidth = Prefix + "bLabelAutoWidth";
		public const string LabelWordWrap = Prefix + "bLabelWordWrap";
		public const string LabelCanShrink = Prefix + "bLabelCanShrink";
		public const string LabelCanGrow = Prefix + "bLabelCanGrow";
		public const string CharacterCombPageCategory = Prefix + "rpcCharacterComb";
		public const string CharacterCombDesignPage = Prefix + "rpCharacterCombDesign";
		public const string CharacterCombDesignSizeGroup = Prefix + "rgCharacterCombDesignSize";
		public const string CharacterCombAutoWidth = Prefix + "bCharacterCombAutoWidth";
		public const string CharacterCombAutoHeight = Prefix + "bCharacterCombAutoHeight";
		/// <summary>
		/// The horizontal spacing name abbreviates to Horz while the vertical one is spelled out,
		/// in both constant name and value, so lookups must use these exact spellings.
		/// </summary>
		public const string CharacterCombCellHorzSpacing = Prefix + "bCharacterCombCellHorzSpacing";
		public const string CharacterCombCellVerticalSpacing = Prefix + "bCharacterCombCellVerticalSpacing";
		public const string CharacterCombCellWidth = Prefix + "bCharacterCombCellWidth";
		public const string CharacterCombCellHeight = Prefix + "bCharacterCombCellHeight";
		public const string TablePageCategory = Prefix + "rpcTable";
		public const string TableLayoutPage = Prefix + "rpTableLayout";
		public const string TableLayoutSelectGroup = Prefix + "rgTableLayoutSelect";
		public const string TableLayoutInsertGroup = Prefix + "rgTableLayoutInsert";
		public const string TableLayoutDeleteGroup = Prefix + "rgTableLayoutDelete";
		public const string TableLayoutCellSizeGroup = Prefix + "rgTableLayoutCellSize";
		public const string TableLayoutMergeGroup = Prefix + "rgTableLayoutMerge";
		/// <summary>
		/// Table commands follow the select, insert and delete groups in the same order, then
		/// distribute, split and merge.
		/// </summary>
		public const string TableSelectRow = Prefix + "bTableSelectRow";
		public const string TableSelectColumn = Prefix + "bTableSelectColumn";
		public const string TableSelectTable = Prefix + "bTableSelectTable";
		public const string TableInsertRowAbove = Prefix + "bTableInsertRowAbove";
		public const string TableInsertRowBelow = Prefix + "bTableInsertRowBelow";
		public const string TableInsertColumnToLeft = Prefix + "bTableInsertColumnToLeft";
		public const string TableInsertColumnToRight = Prefix + "bTableInsertColumnToRight";
		public const string TableDeleteCell = Prefix + "bTableDeleteCell";
		public const string TableDeleteRow = Prefix + "bTableDeleteRow";
		public const string TableDeleteColumn = Prefix + "bTableDeleteColumn";
		public const string TableDeleteTable = Prefix + "bTableDeleteTable";
		public const string TableDistributeColumnsEvenly = Prefix + "bTableDistributeColumnsEvenly";
		public const string TableDistributeRowsEvenly = Prefix + "bTableDistributeRowsEvenly";
		public const string TableSplitCells = Prefix + "bTableSplitCells";
		public const string TableMergeCells = Prefix + "bTableMergeCells";
		public const string ChartPageCategory = Prefix + "rpcChart";
		public const string ChartDesignPage = Prefix + "rpChartDesign";
		public const string ChartDesignLayoutGroup = Prefix + "rgChartDesignLayout";
		public const string ChartDesignDataGroup = Prefix + "rgChartDesignData";
		public const string ChartDesignSeriesGroup = Prefix + "rgChartDesignSeries";
		public const string ChartDesignAnnotationsGroup = Prefix + "rgChartDesignAnnotations";
		public const string ChartDesignAppearanceGroup = Prefix + "rgChartDesignAppearance";
		public const string ChartAddNewDataSource = Prefix + "bChartAddNewDataSource";
		public const string ChartLoad = Prefix + "bChartLoad";
		public const string ChartSave = Prefix + "bChartSave";
		public const string ChartAddSeriesViewBar = Prefix + "bChartAddSeriesViewBar";
		public const string ChartAddSeriesViewLine = Prefix + "bChartAddSeriesViewLine";
		public const string ChartAddSeriesViewArea = Prefix + "bChartAddSeriesViewArea";
		public const string ChartAddSeriesViewRange = Prefix + "bChartAddSeriesViewRange";
		public const string ChartAddSeriesViewPieAndDoughnut = Prefix + "bChartAddSeriesViewPieAndDoughnut";
		public const string ChartAddSeriesViewRadarAndPolar = Prefix + "bChartAddSeriesViewRadarAndPolar";
		public const string ChartAddSeriesViewOther = Prefix + "bChartAddSeriesViewOther";
		public const string ChartRemoveSeries = Prefix + "bChartRemoveSeries";
		public const string ChartAddTextAnnotation = Prefix + "bChartAddTextAnnotation";
		public const string ChartAddImageAnnotation = Prefix + "bChartAddImageAnnotation";
		public const string ChartRemoveAnnotation = Prefix + "bChartRemoveAnnotation";
		/// <summary>
		/// The one chart value whose suffix places Set before Chart, giving bSetChartPalette rather
		/// than a bChart form.
		/// </summary>
		public const string SetChartPalette = Prefix + "bSetChartPalette";
		public const string ChartAppearanceGalleryItem = Prefix + "bChartAppearanceGalleryItem";
		public const string ChartRunDesigner = Prefix + "bChartRunDesigner";
		public const string PivotGridPageCategory = Prefix + "rpcPivotGrid";
		public const string PivotGridDesignPage = Prefix + "rpPivotGridDesign";
		public const string PivotGridDesignLayoutGroup = Prefix + "rgPivotGridDesignLayout";
		public const string PivotGridDesignDataGroup = Prefix + "rgPivotGridDesignData";
		public const string PivotGridDesignFieldsGroup = Prefix + "rgPivotGridDesignFields";
		public const string PivotGridDesignPrintOptionsGroup = Prefix + "rgPivotGridDesignPrintOptions";
		public const string PivotGridRunDesigner = Prefix + "bPivotGridRunDesigner";
		public const string PivotGridAddNewDataSource = Prefix + "bPivotGridAddNewDataSource";
		public const string PivotGridAddField = Prefix + "bPivotGridAddField";
		public const string PivotGridAddRowField = Prefix + "bPivotGridAddRowField";
		public const string PivotGridAddColumnField = Prefix + "bPivotGridAddColumnField";
		public const string PivotGridAddFilterField = Prefix + "bPivotGridAddFilterField";
		public const string PivotGridAddDataField = Prefix + "bPivotGridAddDataField";
		public const string PivotGridRemoveField = Prefix + "bPivotGridRemoveField";
		public const string PivotGridHorizontalLines = Prefix + "bPivotGridHorizontalLines";
		public const string PivotGridVerticalLines = Prefix + "bPivotGridVerticalLines";
		public const string PivotGridColumnAreaOnEveryPage = Prefix + "bPivotGridColumnAreaOnEveryPage";
		public const string PivotGridRowAreaOnEveryPage = Prefix + "bPivotGridRowAreaOnEveryPage";
		/// <summary>
		/// These three values omit PivotGrid, unlike every other pivot grid command:
		/// PivotGridPrintRowHeaders resolves to the prefix plus bPrintRowHeaders. Code must use the
		/// constants rather than building these strings from the PivotGrid pattern.
		/// </summary>
		public const string PivotGridPrintRowHeaders = Prefix + "bPrintRowHeaders";
		public const string PivotGridPrintColumnHeaders = Prefix + "bPrintColumnHeaders";
		public const string PivotGridPrintDataHeaders = Prefix + "bPrintDataHeaders";
		public const string ShapePageCategory = Prefix + "rpcShape";
		public const string ShapeDesignPage = Prefix + "rpShapeDesign";
		public const string ShapeDesignViewGroup = Prefix + "rpShapeDesignView";
		public const string ShapeStretch = Prefix + "bShapeStretch";
		public const string ShapeGallery = Prefix + "bShapeGallery";
		public const string BarCodePageCategory = Prefix + "rpcBarCode";
		public const string BarCodeDesignPage = Prefix + "rpBarCodeDesign";
		public const string BarCodeDesignViewGroup = Prefix + "rgBarCodeDesignView";
		public const string BarCodeDesignSymbologyGroup = Prefix + "rgBarCodeDesignSymbology";
		public const string BarCodeAutoModule = Prefix + "bBarCodeAutoModule";
		public const string BarCodeShowText = Prefix + "bBarCodeShowText";
		public const string BarCodeGallery = Prefix + "bBarCodeGallery";
		/// <summary>
		/// The constants from here to the end name pages and groups rather than commands: a home
		/// page with its groups, then layout, page and view pages each followed by theirs, with
		/// DesignerPageCategory last.
		/// </summary>
		public const string DesignerHomePage = Prefix + "rpDesignerHome";
		public const string DataGroup = Prefix + "rgData";
		public const string TextAlignmentGroup = Prefix + "rgTextAlignment";
		public const string BordersGroup = Prefix + "rgBorders";
		public const string StylesGroup = Prefix + "rgStyles";
		public const string LayoutPage = Prefix + "rpLayout";
		public const string LayoutSnappingGroup = Prefix + "rgLayoutSnapping";
		/// <summary>
		/// The value is only rpPage. PageSetupGroup's rgPageSetup and PageSetup's bPageSetup,
		/// declared earlier, differ only in the letters right after the prefix.
		/// </summary>
		public const string PageRibbonPage = Prefix + "rpPage";
		public const string PageSetupGroup = Prefix + "rgPageSetup";
		public const string PageAppearanceGroup = Prefix + "rgPageAppearance";
		public const string ViewPage = Prefix + "rpView";
		/// <summary>
		/// The value drops Show and resolves to rgView, while ViewZoomGroup keeps Zoom as
		/// rgViewZoom.
		/// </summary>
		public const string ViewShowGroup = Prefix + "rgView";
		public const string ViewZoomGroup = Prefix + "rgViewZoom";
		/// <summary>
		/// Uses the rpc form like the item categories and differs from DesignerPage at the top only
		/// by that c, rpcDesigner against rpDesigner, so take care not to mix the two up when
		/// matching values.
		/// </summary>
		public const string DesignerPageCategory = Prefix + "rpcDesigner";
	}
}
