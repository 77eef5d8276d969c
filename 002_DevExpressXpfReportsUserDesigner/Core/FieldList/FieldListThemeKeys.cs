// Theme resource keys that ContextMenuTemplateFinder looks the field list's and report explorer's context menu
// templates up by, but the copy lacks: one by component type, one by field kind (and whether it is a parameter).
using System;
using DevExpress.Data.Browsing.Design;
using DevExpress.Xpf.Utils.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
    public class ContextMenuTemplateKeyExtension : ThemeKeyExtensionBase<Type> {
        public ContextMenuTemplateKeyExtension() { }
        public ContextMenuTemplateKeyExtension(Type componentType) { ResourceKey = componentType; }
    }
    public class ReportDesignerFieldListThemeKeyExtension : ThemeKeyExtensionBase<TypeSpecifics> {
        public bool IsParameter { get; set; }
        public override bool Equals(object obj) {
            var other = obj as ReportDesignerFieldListThemeKeyExtension;
            return base.Equals(obj) && other.IsParameter == IsParameter;
        }
        public override int GetHashCode() { return base.GetHashCode() ^ (IsParameter ? 1 : 0); }
    }
}

// The namespace of the designer's own localized names that ReportDesignerNativeThemeKeys imports; the copy holds
// no type of it and calls none.
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Localization {
    static class FieldListNamespaceHolder { }
}
