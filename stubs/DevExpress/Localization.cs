// Stand-in for DevExpress localizers (Utils.Localization and the report, chart and pivot grid string ids),
// written from the calls in 002. Enum values are those 002 names. A string with no translation reads as the
// words of its id.
using System;
using System.Globalization;
using System.Resources;
using System.Text;

namespace DevExpress.Utils.Localization {
    public abstract class XtraLocalizer<T> where T : struct {
        /// <summary>
        /// In this stub the text is built from the id's own name, unlike DevExpress, whose
        /// localizers look each id up in a string table filled with the English texts.
        /// </summary>
        public virtual string GetLocalizedString(T id) { return WordsOf(id.ToString()); }
        // "ReportWizard_ChooseReportType" reads "Choose Report Type": the part after the last '_', split at capitals.
        public static string WordsOf(string name) {
            var tail = name.Substring(name.LastIndexOf('_') + 1);
            var b = new StringBuilder();
            for(int i = 0; i < tail.Length; i++) {
                if(i > 0 && char.IsUpper(tail[i]) && !char.IsUpper(tail[i - 1]))
                    b.Append(' ');
                b.Append(tail[i]);
            }
            return b.ToString();
        }
    }
    public abstract class DXResXLocalizer<T> : XtraLocalizer<T> where T : struct {
        readonly XtraLocalizer<T> embeddedLocalizer;
        ResourceManager manager;
        protected DXResXLocalizer(XtraLocalizer<T> embeddedLocalizer) { this.embeddedLocalizer = embeddedLocalizer; }
        protected abstract ResourceManager CreateResourceManagerCore();
        public override string GetLocalizedString(T id) {
            string text = null;
            try {
                text = (manager ?? (manager = CreateResourceManagerCore())).GetString(typeof(T).Name + "." + id, CultureInfo.CurrentUICulture);
            } catch(MissingManifestResourceException) { }
            return text ?? embeddedLocalizer.GetLocalizedString(id);
        }
    }
    public class EnumLocalizer<T> : XtraLocalizer<T> where T : struct {
        public static XtraLocalizer<T> Active { get; set; }
        public static string GetString(T id) { return (Active ?? (Active = new EnumLocalizer<T>())).GetLocalizedString(id); }
    }
}

namespace DevExpress.XtraReports.Localization {
    public enum ReportStringId {
        CatData, ConvertBindingsOnDesignerHost_MessageFormat, ExpressionEditor_Fields_Caption, ExpressionEditor_ReportItems_Caption, ExpressionEditor_Values_Caption, LoadReport_ExecutableContentCannotBeLoaded,
        MsgCap_Warning, MsgError_Caption, Msg_BandsWillBeConnectedText, Msg_BandsWillBeConnectedText2, Msg_ErrorCaption, Msg_GroupContainsControlsQuestion,
        Msg_GroupContainsControlsTitle, Msg_WarningCaption, PleaseFollowTheLink, StatusBar_Report_SizeTemplate, StatusBar_XRControl_Left, StatusBar_XRControl_Top,
        TOC_DropNotAllowed, UD_Bands_Unbound, UD_DataCategory, UD_Expression_SelectedItemDataType, UD_Expression_SelectedItemDescription, UD_GeneralCategory,
        UD_MaliciousCodeWarning, UD_ReportExplorerEmptyPanelText, UD_TabName_Preview, UD_TabName_Report, UD_TabName_Script, UD_TabToolTipContent_Preview,
        UD_TabToolTipContent_Report, UD_TabToolTipContent_Script, UD_TextVerticalAlignment_Center, XB_TextAligment_Bottom, XB_TextAligment_Center, XB_TextAligment_Justify,
        XB_TextAligment_Left, XB_TextAligment_Right, XB_TextAligment_Top,
    }
    public class ReportLocalizer : Utils.Localization.EnumLocalizer<ReportStringId> {
    }
    public static class ReportStringIdExtensions {
        public static string GetString(this ReportStringId id) { return ReportLocalizer.GetString(id); }
    }
}

namespace DevExpress.XtraPivotGrid.Localization {
    public enum PivotGridStringId {
        PrintDesignerColumnHeaders, PrintDesignerDataHeaders, PrintDesignerFilterHeaders, PrintDesignerHeadersOnEveryPage, PrintDesignerHorizontalLines, PrintDesignerMergeColumnFieldValues,
        PrintDesignerMergeRowFieldValues, PrintDesignerRowHeaders, PrintDesignerUnusedFilterFields, PrintDesignerVerticalLines,
    }
    public class PivotGridLocalizer : Utils.Localization.EnumLocalizer<PivotGridStringId> {
    }
}

namespace DevExpress.XtraCharts.Localization {
    public enum ChartStringId {
        AnnotationTypeName_TextAnnotation, Argument, AverageTrueRange_CaptionPlain, BollingerBands_CaptionPlain, ChaikinsVolatility_CaptionPlain, ChartUIAnchorPointPane,
        ChartUIAnchorPointSeriesPoint, Color, ColorizedByAppearanceColorNumberName, ColorizedByColorNumberName, CommodityChannelIndex_CaptionPlain, CustomLegendItemDefaultName,
        DataSourceError, DetrendedPriceOscillator_CaptionPlain, DropImageArea, ErrorBarsKind_FixedValue_CaptionPlain, ErrorBarsKind_Percentage_CaptionPlain, ErrorBarsKind_StandardDeviation_CaptionPlain,
        ErrorBarsKind_StandardError_CaptionPlain, ErrorBarsKind_Value_CaptionPlain, ExponentialMovingAverage_CaptionPlain, FibonacciArcsIndicator_CaptionPlain, FibonacciFanIndicator_CaptionPlain, FibonacciRetracementIndicator_CaptionPlain,
        ImageAnnotation, IncompatibleSeriesHeader, IndFibonacciArcs, IndFibonacciFans, IndFibonacciRetracement, MassIndex_CaptionPlain,
        MedianPrice_CaptionPlain, MovingAverageConvergenceDivergence_CaptionPlain, PSSZOrderWarning, PalettePrefix, RateOfChange_CaptionPlain, RegressionLine_CaptionPlain,
        RelativeStrengthIndex_CaptionPlain, SimpleMovingAverage_CaptionPlain, StandardDeviation_CaptionPlain, TextAnnotation, TrendLine_CaptionPlain, TriangularMovingAverage_CaptionPlain,
        TripleExponentialMovingAverage_CaptionPlain, TypicalPrice_CaptionPlain, WeightedClose_CaptionPlain, WeightedMovingAverage_CaptionPlain, WilliamsR_CaptionPlain,
    }
    public class ChartLocalizer : Utils.Localization.EnumLocalizer<ChartStringId> {
        /// <summary>
        /// The text here is built from the id's name, not taken from ChartLocalizer's English
        /// string table as in DevExpress, so it can differ from the real default.
        /// </summary>
        public static string GetDefaultString(ChartStringId id) { return Utils.Localization.XtraLocalizer<ChartStringId>.WordsOf(id.ToString()); }
    }
}
