/*
 * Groups chart series into six named families plus a catch-all, Other.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public enum SeriesType {
        Bar,
        Line,
        Area,
        Range,
        PieAndDoughnut,
        RadarAndPolar,
        Other
    }
}
