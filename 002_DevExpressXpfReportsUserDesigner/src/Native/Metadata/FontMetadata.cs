/*
 * Sets up the property grid for System.Drawing.Font. The whole font gets the Font editor, and four
 * style flags each get their own editor. Font values are also marked to be stored as cloneable.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using System.Drawing;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FontMetadata : IMetadataProvider<Font> {
        public void BuildMetadata(MetadataBuilder<Font> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Font_PropertyGridEditor"));
            // The Strikeout property is bound to a key spelled FontStrikethrough, so searching for
            // the key by property name will not find it.
            builder.Property(x => x.Strikeout).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FontStrikethrough_PropertyGridEditor"));
            builder.Property(x => x.Bold).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FontBold_PropertyGridEditor"));
            builder.Property(x => x.Italic).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FontItalic_PropertyGridEditor"));
            builder.Property(x => x.Underline).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FontUnderline_PropertyGridEditor"));
            // System.Drawing.Font is immutable and implements ICloneable, so a stored value can be
            // copied rather than shared.
            builder.StoreAsCloneable();
        }
    }
}
