// The designer's string ids and its default localizer, which 002's views, commands and wizard pages use
// (ReportDesignerLocalizer.GetString, ReportDesignerStringId.X.GetString()) but the copy lacks; the ids are
// those the callers name. ReportDesignerResXLocalizer reads translations and falls back to this one.
using DevExpress.Utils.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Localization {
    /// <summary>
    /// The ids have no explicit values, so each id's integer is its position: Cell is 0,
    /// ChartDesigner_AddSeriesGallery_AreaSeries3DGroup is 1, and so on down to VerticalTotal.
    /// Adding an id anywhere but the end shifts the value of every id after it, and any code that
    /// keeps ids as integers would then read different ids. Appending keeps the existing values.
    /// </summary>
    public enum ReportDesignerStringId {
        /// <summary>
        /// The ids are kept in alphabetical order and grouped by prefix (ChartDesigner_,
        /// PageSetup_, ReportExplorer_, ReportWizard_, TextHorizontalAlignment_,
        /// TextVerticalAlignment_). Band and table ids such as Detail, Row and Column stand
        /// unprefixed among them.
        /// </summary>
        Cell, ChartDesigner_AddSeriesGallery_AreaSeries3DGroup, ChartDesigner_AddSeriesGallery_AreaSeriesGroup, ChartDesigner_AddSeriesGallery_BarSeries3DGroup, ChartDesigner_AddSeriesGallery_BarSeriesGroup,
        ChartDesigner_AddSeriesGallery_FinancialSeriesGroup, ChartDesigner_AddSeriesGallery_FunnelSeriesGroup, ChartDesigner_AddSeriesGallery_GanttSeriesGroup, ChartDesigner_AddSeriesGallery_LineSeries3DGroup, ChartDesigner_AddSeriesGallery_LineSeriesGroup,
        ChartDesigner_AddSeriesGallery_PieAndDoughnutSeriesGroup, ChartDesigner_AddSeriesGallery_PointAndBubbleSeriesGroup, ChartDesigner_AddSeriesGallery_PolarSeriesGroup, ChartDesigner_AddSeriesGallery_RadarSeriesGroup, ChartDesigner_AddSeriesGallery_RangeSeriesGroup,
        ChartDesigner_AnnotationMove, ChartDesigner_AxisElements_AddConstantLine_Caption, ChartDesigner_AxisElements_AddScaleBreak_Caption, ChartDesigner_AxisElements_AddStrip_Caption, ChartDesigner_AxisElements_Caption,
        ChartDesigner_ChartElements_AddAnnotation_Caption, ChartDesigner_ChartElements_AddAxisX_Caption, ChartDesigner_ChartElements_AddAxisY_Caption, ChartDesigner_ChartElements_AddChartTitle_Caption, ChartDesigner_ChartElements_AddLegend_Caption,
        ChartDesigner_ChartElements_AddPane_Caption, ChartDesigner_ChartElements_AddSeries_Caption, ChartDesigner_ChartElements_Caption, ChartDesigner_DataTab_ArgumentDropTargetControlText, ChartDesigner_DataTab_ColorDropTargetControlText,
        ChartDesigner_DataTab_NoDataTargetControlText, ChartDesigner_DataTab_SeriesDropTargetControlText, ChartDesigner_DataTab_ToolTipHintDropTargetControlText, ChartDesigner_DataTab_ValueDropTargetControlText, ChartDesigner_Dialog_Title,
        ChartDesigner_SeriesElements_AddIndicator_Caption, ChartDesigner_SeriesElements_AddSeriesTitle_Caption, ChartDesigner_SeriesElements_Caption, ChartDesigner_Tree_AdditionalLegendCollection, ChartDesigner_Tree_AdditionalPaneCollection,
        ChartDesigner_Tree_AnnotationCollection, ChartDesigner_Tree_AutoCreatedSeries, ChartDesigner_Tree_Chart, ChartDesigner_Tree_ChartTitle, ChartDesigner_Tree_ChartTitleCollection,
        ChartDesigner_Tree_ConstantLineCollection, ChartDesigner_Tree_FunnelDiagram3D, ChartDesigner_Tree_GanttDiagram, ChartDesigner_Tree_IndicatorCollection, ChartDesigner_Tree_Legend,
        ChartDesigner_Tree_PolarDiagram, ChartDesigner_Tree_RadarDiagram, ChartDesigner_Tree_ScaleBreakCollection, ChartDesigner_Tree_SeriesCollection, ChartDesigner_Tree_SeriesLabel,
        ChartDesigner_Tree_SeriesPointCollection, ChartDesigner_Tree_SeriesTitle, ChartDesigner_Tree_SeriesTitleCollection, ChartDesigner_Tree_SimpleDiagram, ChartDesigner_Tree_SimpleDiagram3D,
        ChartDesigner_Tree_StripCollection, ChartDesigner_Tree_SwiftPlotDiagram, ChartDesigner_Tree_SwiftPlotSecondaryAxisXCollection, ChartDesigner_Tree_SwiftPlotSecondaryAxisYCollection, ChartDesigner_Tree_XYDiagram,
        ChartDesigner_Tree_XYDiagram3D, ChartDesigner_Tree_XYDiagramSecondaryAxisXCollection, ChartDesigner_Tree_XYDiagramSecondaryAxisYCollection, Chart_SeriesPointEditor_Title, Column,
        ColumnToLeft, ColumnToRight, DataSource_ConfigureConnection, Detail, Editors_NullValue_Text,
        Error, ExpressionEditor_Fields_Caption, FunctionNameCount, GroupFooter, GroupHeader,
        NewReportParameter, PageFooter, PageHeader, PageSetup_MarginsInHundredthsOfAnInch, PageSetup_MarginsInPixels,
        PageSetup_MarginsInTenthsOfAMillimeter, PivotGridFieldSortCondition_DuplicateFieldEntry_MessageText, ReportExplorer_Components, ReportExplorer_FormattingRules, ReportExplorer_Styles,
        ReportFooter, ReportHeader, ReportWizard_AddGroupingLevel, ReportWizard_ChooseDataSourceTypePage_DataSourceNoData_Name, ReportWizard_ChooseReportColorSchemePage,
        ReportWizard_ChooseReportLayout, ReportWizard_ChooseReportStyle, ReportWizard_ChooseReportTemplate_Description, ReportWizard_ChooseReportType, ReportWizard_ConfigureReportPageSettingsPage,
        ReportWizard_CustomizeLabel, ReportWizard_MapReportTemplateFields_Description, ReportWizard_MasterDetailAddGroupingLevelPage, ReportWizard_MasterDetailConfigurePage, ReportWizard_MultiQuerySelectFieldsPage,
        ReportWizard_SelectColumns, ReportWizard_SelectLabelType, ReportWizard_SetReportTitle, ReportWizard_SpecifyReportTemplateOptions_Description, ReportWizard_SummaryOptions,
        Row, RowAbove, RowBelow, TextHorizontalAlignment_Center_Hint, TextHorizontalAlignment_Justify_Hint,
        TextHorizontalAlignment_Left_Hint, TextHorizontalAlignment_Right_Hint, TextVerticalAlignment_Bottom_Hint, TextVerticalAlignment_Center_Hint, TextVerticalAlignment_Top_Hint,
        /// <summary>
        /// C# allows the comma after the last id, so a new id can be appended on its own line
        /// without editing this one.
        /// </summary>
        VerticalBands, VerticalDetail, VerticalHeader, VerticalTotal,
    }
    /// <summary>
    /// This is the default localizer. Beyond its static members it adds nothing to
    /// XtraLocalizer&lt;ReportDesignerStringId&gt;, so its strings are whatever that base gives for
    /// each id. GetString creates an instance only when no localizer has been set as Active.
    /// </summary>
    public class ReportDesignerLocalizer : XtraLocalizer<ReportDesignerStringId> {
        /// <summary>
        /// This is the localizer that GetString reads through, and null means none has been chosen
        /// yet. Assigning another localizer here redirects every later GetString call. Assigning
        /// null makes the next call create a fresh default.
        /// </summary>
        public static XtraLocalizer<ReportDesignerStringId> Active { get; set; }
        public static string GetString(ReportDesignerStringId id) {
            // The assignment inside ?? both stores and yields the new default. The first call with
            // Active null sets Active to a new ReportDesignerLocalizer and looks the id up on it,
            // and later calls reuse that instance. For example, calling
            // GetString(ReportDesignerStringId.Cell) twice builds one localizer, not two.
            return (Active ?? (Active = new ReportDesignerLocalizer())).GetLocalizedString(id);
        }
    }
}
