/*
 * Pairs an Office theme with a shade setting for theme selection.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    class ThemeInfo {
        public OfficeTheme Theme { get; set; }
        public OfficeThemesConverter.Shades Shades { get; set; }
    }
}
