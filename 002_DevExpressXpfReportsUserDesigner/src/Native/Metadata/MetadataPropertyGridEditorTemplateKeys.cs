/*
 * Supplies the string keys for property grid editor templates, one constant per editor kind. Every
 * key is built the same way: Prefix, then a name segment, then Postfix, joined at compile time.
 * Each key is therefore itself a constant and can be used in attribute arguments and switch
 * labels. C# copies const values into every assembly that reads them, so a change to a key's text
 * reaches a consumer only after that consumer is rebuilt.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    /// <summary>
    /// The class holds only constants, so it has no state and no initialization order. Prefix and
    /// Postfix have no access modifier, which makes them private: outside code can read the
    /// finished keys but cannot build them from the parts.
    /// </summary>
    public static class MetadataPropertyGridEditorTemplateKeys {
        /// <summary>
        /// Shared start of every key. Editing it changes all keys at once, and anything matched
        /// against the old text would stop matching.
        /// </summary>
        const string Prefix = "DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_";
        /// <summary>
        /// Shared end of every key. Worked example: PrinterName joins to
        /// DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PrinterName_PropertyGridEditor.
        /// </summary>
        const string Postfix = "_PropertyGridEditor";

        /// <summary>
        /// The segment is UseTypeConverterToStringConversion, without the field's leading For, so
        /// the key text does not follow the field name. Refer to this constant rather than
        /// rebuilding the text from the name.
        /// </summary>
        public const string ForUseTypeConverterToStringConversion = Prefix + "UseTypeConverterToStringConversion" + Postfix;
        public const string PrinterName = Prefix + "PrinterName" + Postfix;
        public const string BookmarkParent = Prefix + "BookmarkParent" + Postfix;
        public const string BorderWidth = Prefix + "BorderWidth" + Postfix;
        public const string XRWatermark = Prefix + "XRWatermark" + Postfix;
        public const string PageRange = Prefix + "PageRange" + Postfix;
        /// <summary>
        /// The field is named Transparency, but its segment is TextTransparency, so the key ends in
        /// _TextTransparency_PropertyGridEditor. It is a different key from
        /// ChartElementTransparency.
        /// </summary>
        public const string Transparency = Prefix + "TextTransparency" + Postfix;
        /// <summary>
        /// DataSource, XmlDataPath and DataMember are three separate keys. The ObjectDataSource
        /// keys further down carry their own segments and never equal these.
        /// </summary>
        public const string DataSource = Prefix + "DataSource" + Postfix;
        public const string XmlDataPath = Prefix + "XmlDataPath" + Postfix;
        public const string DataMember = Prefix + "DataMember" + Postfix;
        /// <summary>
        /// ReportFilterString and ParameterFilterString differ only in their first word, as do
        /// SelectQueryFilterString and SelectQueryGroupFilterString further down, so a lookup must
        /// name the exact one.
        /// </summary>
        public const string ReportFilterString = Prefix + "ReportFilterString" + Postfix;
        public const string ParameterFilterString = Prefix + "ParameterFilterString" + Postfix;
        public const string NeverEmbeddedFonts = Prefix + "NeverEmbeddedFonts" + Postfix;
        public const string PaletteName = Prefix + "PaletteName" + Postfix;
        public const string FormatString = Prefix + "FormatString" + Postfix;
        public const string Scripts = Prefix + "Scripts" + Postfix;
        /// <summary>
        /// Image, ImageSource, ImageUrl and ImageAlignment share a leading word, but they are four
        /// independent strings, and a prefix match on Image would hit all of them.
        /// </summary>
        public const string Image = Prefix + "Image" + Postfix;
        public const string ImageSource = Prefix + "ImageSource" + Postfix;
        public const string ImageUrl = Prefix + "ImageUrl" + Postfix;
        public const string ImageAlignment = Prefix + "ImageAlignment" + Postfix;
        public const string ChartDesignerBarWidth = Prefix + "ChartDesignerBarWidth" + Postfix;
        public const string ChartElementTransparency = Prefix + "ChartElementTransparency" + Postfix;
        public const string Percent = Prefix + "Percent" + Postfix;
        public const string ChartDesignerBorderThickness = Prefix + "ChartDesignerBorderThickness" + Postfix;
        public const string PageBorderWidth = Prefix + "PageBorderWidth" + Postfix;
        public const string BindingSettings = Prefix + "BindingSettings" + Postfix;
        public const string BorderSide = Prefix + "BorderSide" + Postfix;
        public const string Encoding = Prefix + "Encoding" + Postfix;
        /// <summary>
        /// Font and its four style keys are separate constants. Each style key appends
        /// Strikethrough, Bold, Italic or Underline to Font, giving for example
        /// _FontBold_PropertyGridEditor.
        /// </summary>
        public const string Font = Prefix + "Font" + Postfix;
        public const string FontStrikethrough = Prefix + "FontStrikethrough" + Postfix;
        public const string FontBold = Prefix + "FontBold" + Postfix;
        public const string FontItalic = Prefix + "FontItalic" + Postfix;
        public const string FontUnderline = Prefix + "FontUnderline" + Postfix;
        public const string PdfPasswordSecurityOptions = Prefix + "PdfPasswordSecurityOptions" + Postfix;
        public const string FormattingRuleSheet = Prefix + "FormattingRuleSheet" + Postfix;
        public const string FormattingRuleCollection = Prefix + "FormattingRuleCollection" + Postfix;
        /// <summary>
        /// BindingDataWithoutParameters extends the BindingData segment. The two keys are
        /// independent strings, and nothing in this class links one to the other.
        /// </summary>
        public const string BindingData = Prefix + "BindingData" + Postfix;
        public const string BindingDataWithoutParameters = Prefix + "BindingDataWithoutParameters" + Postfix;
        public const string XRControlStyleSheet = Prefix + "XRControlStyleSheet" + Postfix;
        /// <summary>
        /// In collection keys, the word Collection is part of the segment rather than something
        /// Postfix adds, giving for example _SeriesCollection_PropertyGridEditor.
        /// </summary>
        public const string SeriesCollection = Prefix + "SeriesCollection" + Postfix;
        public const string CalculatedFieldCollection = Prefix + "CalculatedFieldCollection" + Postfix;
        public const string ParameterCollection = Prefix + "ParameterCollection" + Postfix;
        public const string ParameterBindingCollection = Prefix + "ParameterBindingCollection" + Postfix;
        public const string XRPivotGridCustomTotalCollection = Prefix + "XRPivotGridCustomTotalCollection" + Postfix;
        public const string XRPivotGridFieldCollection = Prefix + "XRPivotGridFieldCollection" + Postfix;
        public const string ViewType = Prefix + "ViewType" + Postfix;
        public const string ChartDesignerPaletteName = Prefix + "ChartDesignerPaletteName" + Postfix;
        public const string ChartDesignerLabelsVisibility = Prefix + "ChartDesignerLabelsVisibility" + Postfix;
        public const string ChartSeriesSize = Prefix + "ChartSeriesSize" + Postfix;
        public const string DataFilterCollection = Prefix + "DataFilterCollection" + Postfix;
        public const string ChartTitleCollection = Prefix + "ChartTitleCollection" + Postfix;
        public const string AnnotationCollection = Prefix + "AnnotationCollection" + Postfix;
        public const string RecipientCollection = Prefix + "RecipientCollection" + Postfix;
        public const string XRTableOfContentsLevelCollection = Prefix + "XRTableOfContentsLevelCollection" + Postfix;
        public const string GroupFieldCollection = Prefix + "GroupFieldCollection" + Postfix;
        public const string SubBandCollection = Prefix + "SubBandCollection" + Postfix;
        public const string OLAPConnectionString = Prefix + "OLAPConnectionString" + Postfix;
        /// <summary>
        /// Style and EditableStyle form the first of several plain and Editable pairs; the others
        /// are Shape, Symbology, PivotGridFieldSortConditionField, SparklineView, Colorizer,
        /// LookUpSettings and TargetBand. In each pair, the Editable segment is the plain segment
        /// with Editable in front, so the two keys are always distinct strings.
        /// </summary>
        public const string Style = Prefix + "Style" + Postfix;
        public const string EditableStyle = Prefix + "EditableStyle" + Postfix;
        public const string Color = Prefix + "Color" + Postfix;
        public const string CalculatedFieldExpression = Prefix + "CalculatedFieldExpression" + Postfix;
        public const string FormattingRuleCondition = Prefix + "FormattingRuleCondition" + Postfix;
        public const string LookUpValues = Prefix + "LookUpValues" + Postfix;
        public const string LookUpSettings = Prefix + "LookUpSettings" + Postfix;
        public const string Summary = Prefix + "Summary" + Postfix;
        public const string SummaryFunction = Prefix + "SummaryFunction" + Postfix;
        public const string ReportSourceUrl = Prefix + "ReportSourceUrl" + Postfix;
        /// <summary>
        /// Shape, ShapeLineWidth and LineWidth are three keys. ShapeLineWidth and LineWidth differ
        /// only by the Shape prefix and are not interchangeable.
        /// </summary>
        public const string Shape = Prefix + "Shape" + Postfix;
        public const string ShapeLineWidth = Prefix + "ShapeLineWidth" + Postfix;
        public const string LineWidth = Prefix + "LineWidth" + Postfix;
        public const string EditableShape = Prefix + "EditableShape" + Postfix;
        public const string XYDiagramPaneCollection = Prefix + "XYDiagramPaneCollection" + Postfix;
        /// <summary>
        /// These differ only in X versus Y. The SwiftPlotDiagram secondary axis keys further down
        /// have their own segments and never match these.
        /// </summary>
        public const string SecondaryAxisXCollection = Prefix + "SecondaryAxisXCollection" + Postfix;
        public const string SecondaryAxisYCollection = Prefix + "SecondaryAxisYCollection" + Postfix;
        public const string PivotGridFieldSortConditionCollection = Prefix + "PivotGridFieldSortConditionCollection" + Postfix;
        public const string ScaleBreakCollection = Prefix + "ScaleBreakCollection" + Postfix;
        public const string StripCollection = Prefix + "StripCollection" + Postfix;
        public const string ConstantLineCollection = Prefix + "ConstantLineCollection" + Postfix;
        public const string CustomAxisLabelCollection = Prefix + "CustomAxisLabelCollection" + Postfix;
        public const string Relations = Prefix + "Relations" + Postfix;
        public const string BandCollection = Prefix + "BandCollection " + Postfix;
        public const string SqlQueryCollection = Prefix + "SqlQueryCollection" + Postfix;
        public const string Symbology = Prefix + "Symbology" + Postfix;
        public const string EditableSymbology = Prefix + "EditableSymbology" + Postfix;
        /// <summary>
        /// Together with PivotGridFieldSortConditionCollection above, these give four distinct
        /// pivot sort keys.
        /// </summary>
        public const string PivotGridFieldSortConditionField = Prefix + "PivotGridFieldSortConditionField" + Postfix;
        public const string EditablePivotGridFieldSortConditionField = Prefix + "EditablePivotGridFieldSortConditionField" + Postfix;
        public const string PivotGridFieldSortBySummaryInfo = Prefix + "PivotGridFieldSortBySummaryInfo" + Postfix;
        public const string Description = Prefix + "Description" + Postfix;
        public const string ParameterValue = Prefix + "ParameterValue" + Postfix;
        public const string RunningBand = Prefix + "RunningBand" + Postfix;
        public const string SortingSummary = Prefix + "SortingSummary" + Postfix;
        /// <summary>
        /// A third palette key, after PaletteName and ChartDesignerPaletteName; each has its own
        /// text.
        /// </summary>
        public const string IndicatorsPaletteName = Prefix + "IndicatorsPaletteName" + Postfix;
        public const string LegendCollection = Prefix + "LegendCollection" + Postfix;
        public const string Formatting = Prefix + "Formatting" + Postfix;
        public const string Legend = Prefix + "Legend" + Postfix;
        public const string ParameterType = Prefix + "ParameterType" + Postfix;
        public const string CustomLegendItemCollection = Prefix + "CustomLegendItemCollection" + Postfix;
        public const string IndicatorCollection = Prefix + "IndicatorCollection" + Postfix;
        public const string SwiftPlotDiagramSecondaryAxisXCollection = Prefix + "SwiftPlotDiagramSecondaryAxisXCollection" + Postfix;
        public const string SwiftPlotDiagramSecondaryAxisYCollection = Prefix + "SwiftPlotDiagramSecondaryAxisYCollection" + Postfix;
        public const string SeriesTitleCollection = Prefix + "SeriesTitleCollection" + Postfix;
        /// <summary>
        /// Pane, AxisX and AxisY use bare segments, giving short keys such as
        /// _AxisX_PropertyGridEditor.
        /// </summary>
        public const string Pane = Prefix + "Pane" + Postfix;
        public const string AxisX = Prefix + "AxisX" + Postfix;
        public const string AxisY = Prefix + "AxisY" + Postfix;
        public const string VisibilityInPanes = Prefix + "VisibilityInPanes" + Postfix;
        public const string AnchorPoint = Prefix + "AnchorPoint" + Postfix;
        public const string ShapePosition = Prefix + "ShapePosition" + Postfix;
        public const string LineLength = Prefix + "LineLength" + Postfix;
        /// <summary>
        /// Both field names end in EditorName, and that word stays in the segment, giving
        /// _TextEditOptionsEditorName_PropertyGridEditor.
        /// </summary>
        public const string TextEditOptionsEditorName = Prefix + "TextEditOptionsEditorName" + Postfix;
        public const string ImageEditOptionsEditorName = Prefix + "ImageEditOptionsEditorName" + Postfix;
        /// <summary>
        /// PerspectiveAngle and Angle are separate keys, even though one segment ends with the
        /// other.
        /// </summary>
        public const string PerspectiveAngle = Prefix + "PerspectiveAngle" + Postfix;
        public const string Angle = Prefix + "Angle" + Postfix;
        public const string SparklineView = Prefix + "SparklineView" + Postfix;
        public const string EditableSparklineView = Prefix + "EditableSparklineView" + Postfix;
        public const string Colorizer = Prefix + "Colorizer" + Postfix;
        public const string EditableColorizer = Prefix + "EditableColorizer" + Postfix;
        public const string ExcelDataSourceFileName = Prefix + "ExcelDataSourceFileName" + Postfix;
        public const string SelectQueryFilterString = Prefix + "SelectQueryFilterString" + Postfix;
        public const string SelectQueryGroupFilterString = Prefix + "SelectQueryGroupFilterString" + Postfix;
        public const string StringCollection = Prefix + "StringCollection" + Postfix;
        public const string SqlQuery = Prefix + "SqlQuery" + Postfix;
        public const string SeriesPoint = Prefix + "SeriesPoint" + Postfix;
        public const string CharacterSet = Prefix + "CharacterSet" + Postfix;
        public const string EditableLookUpSettings = Prefix + "EditableLookUpSettings" + Postfix;
        /// <summary>
        /// TextAlignment and SimpleTextAlignment are distinct keys, and ImageAlignment above is a
        /// third alignment key.
        /// </summary>
        public const string TextAlignment = Prefix + "TextAlignment" + Postfix;
        public const string SimpleTextAlignment = Prefix + "SimpleTextAlignment" + Postfix;
        public const string TargetBand = Prefix + "TargetBand" + Postfix;
        public const string EditableTargetBand = Prefix + "EditableTargetBand" + Postfix;
        /// <summary>
        /// Three parameter collection keys, each with its own segment, alongside
        /// ParameterCollection and ParameterBindingCollection above.
        /// </summary>
        public const string EFParameterCollection = Prefix + "EFParameterCollection" + Postfix;
        public const string DBSetFilterParameterCollection = Prefix + "DBSetFilterParameterCollection" + Postfix;
        public const string QueryParameterCollection = Prefix + "QueryParameterCollection" + Postfix;
        public const string SortingOptions = Prefix + "SortingOptions" + Postfix;
        public const string ParameterName = Prefix + "ParameterName" + Postfix;
        /// <summary>
        /// StartBand and EndBand are two keys, distinct from TargetBand and RunningBand.
        /// </summary>
        public const string StartBand = Prefix + "StartBand" + Postfix;
        public const string EndBand = Prefix + "EndBand" + Postfix;
        public const string RootExpression = Prefix + "RootExpression" + Postfix;
        public const string ExpressionBinding = Prefix + "ExpressionBinding" + Postfix;
        public const string DrillDownControl = Prefix + "DrillDownControl" + Postfix;
        public const string Padding = Prefix + "Padding" + Postfix;
        public const string Margins = Prefix + "Margins" + Postfix;
        public const string BorderDashStyle = Prefix + "BorderDashStyle" + Postfix;
        public const string SubCategoryProperty = Prefix + "SubCategoryProperty" + Postfix;
        /// <summary>
        /// The object data source keys start their segment with ObjectDataSource, so they never
        /// equal the plain DataSource or DataMember keys.
        /// </summary>
        public const string ObjectDataSourceConstructor = Prefix + "ObjectDataSourceConstructor" + Postfix;
        public const string ObjectDataSourceDataMember = Prefix + "ObjectDataSourceDataMember" + Postfix;
        public const string ObjectDataSourceDataSource = Prefix + "ObjectDataSourceDataSource" + Postfix;
        public const string ObjectDataSourceParameters = Prefix + "ObjectDataSourceParameres" + Postfix;
        public const string JsonSource = Prefix + "JsonSource" + Postfix;
        /// <summary>
        /// A key added after this one must follow the same Prefix, segment, Postfix form, and its
        /// segment must differ from every segment above. C# allows two constants with the same
        /// value, so a repeated segment would silently produce an equal key.
        /// </summary>
        public const string FilterCriteria = Prefix + "FilterCriteria" + Postfix;
    }
}
