/*
 * Adds a shorthand that turns a chart string id into its localized text through the chart
 * localizer.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using DevExpress.XtraCharts.Localization;

    static class ChartStringIdExtensions {
        public static string GetString(this ChartStringId chartStringId) {
            return ChartLocalizer.GetString(chartStringId);
        }
    }
}
