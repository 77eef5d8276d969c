// The Office theme converter whose shade sets ThemeInfo pairs with a theme (ThemeInfo.Shades), and the view model
// of the wizard theme page, which the copy lacks; nothing in the copy reads their contents, so they hold none.
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    static class OfficeThemesConverter {
        // One set of tints of a theme's colors.
        public class Shades { }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    // The view model of the wizard's theme page, which ReportWizardPageTemplateSelector shows the theme template
    // for, but the copy lacks; the copy reads nothing from it.
    public class ThemesViewModel { }
}
