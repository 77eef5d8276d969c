/*
 * Assigns WPF Color values the Color property-grid editor, found through a theme key, wherever
 * such a value shows up in the grid.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using System.Windows.Media;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ColorMetadata : IMetadataProvider<Color> {
        public void BuildMetadata(MetadataBuilder<Color> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Color_PropertyGridEditor"));
        }
    }
}
