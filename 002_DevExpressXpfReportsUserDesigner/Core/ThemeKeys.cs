// The designer's theme resource keys, which 002's property grid metadata, dialogs and templates look resources
// up by (new XThemeKeyExtension { ResourceKey = ... }) but the copy lacks; one key type per theme key set.
using DevExpress.Xpf.Utils.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
    // A property grid editor template, named by its key string.
    public class PropertyGridEditorThemeKeyExtension : ThemeKeyExtensionBase<string> {
        public PropertyGridEditorThemeKeyExtension() { }
        public PropertyGridEditorThemeKeyExtension(string resourceKey) { ResourceKey = resourceKey; }
    }
    public class ReportDesignerThemeKeyExtension : ThemeKeyExtensionBase<ReportDesignerThemeKeys> { }
    public class ReportDesignerDialogThemeKeysExtension : ThemeKeyExtensionBase<ReportDesignerDialogThemeKeys> { }
    public class ChartDesignerThemeKeysExtension : ThemeKeyExtensionBase<ChartDesignerThemeKeys> { }
}

// Namespaces of the designer's controls and services, which 8 files of the copy import but whose types the
// copy lacks; declared so those imports resolve.
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Controls {
    static class NamespaceHolder { }
}
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Services {
    static class NamespaceHolder { }
}
