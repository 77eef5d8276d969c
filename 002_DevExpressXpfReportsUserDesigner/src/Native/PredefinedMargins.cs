/*
 * Names four preset margin choices; Normal, as value zero, is the enum's default.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public enum PredefinedMargins {
        Normal,
        Narrow,
        Moderate,
        Wide
    }
}
