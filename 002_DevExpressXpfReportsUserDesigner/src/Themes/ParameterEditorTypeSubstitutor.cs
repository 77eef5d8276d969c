/*
 * Supplies the theme key type for parameter editor kinds and the smart-tag view model for a
 * report. The view model reads and writes selected report properties by name, or by a dotted path,
 * through its base class. Each property is untyped and simply relays to GetPropertyValue or
 * SetPropertyValue with a fixed key.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Utils.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
    /// <summary>
    /// Theme resource key keyed by a ParameterEditorKind value; all behavior comes from
    /// ThemeKeyExtensionBase.
    /// </summary>
    public class ReportDesignerParameterEditorKindThemeKeyExtension : ThemeKeyExtensionBase<ParameterEditorKind> { }
} 

namespace DevExpress.Xpf.Reports.UserDesigner.Parts.SmartTags {
    /// <summary>
    /// Wraps a report diagram item for its smart tag. Every property forwards to the base class by
    /// property name, so a key that does not match the report's property name breaks only that
    /// accessor.
    /// </summary>
    public class ReportSmartTagViewModel : SmartTagViewModelBase {
        public ReportSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }

        public object DataSource {
            get => GetPropertyValue("DataSource");
            set => SetPropertyValue("DataSource", value);
        }

        public object DataMember {
            get => GetPropertyValue("DataMember");
            set => SetPropertyValue("DataMember", value);
        }

        public object FormattingRules {
            get => GetPropertyValue("FormattingRules");
            set => SetPropertyValue("FormattingRules", value);
        }

        public object FilterString {
            get => GetPropertyValue("FilterString");
            set => SetPropertyValue("FilterString", value);
        }

        public object DetailCountAtDesignTime {
            // The interpolation joins two constants into the dotted path
            // "ReportPrintOptions.DetailCountAtDesignTime", which addresses a property nested
            // inside the report's print options.
            get => GetPropertyValue($"{"ReportPrintOptions"}.{"DetailCountAtDesignTime"}");
            set => SetPropertyValue($"{"ReportPrintOptions"}.{"DetailCountAtDesignTime"}", value);
        }

        public object ReportUnit {
            get => GetPropertyValue("ReportUnit");
            set => SetPropertyValue("ReportUnit", value);
        }

        public object Watermark {
            get => GetPropertyValue("Watermark");
            set => SetPropertyValue("Watermark", value);
        }

        public object StyleSheet {
            get => GetPropertyValue("StyleSheet");
            set => SetPropertyValue("StyleSheet", value);
        }
    }
}
