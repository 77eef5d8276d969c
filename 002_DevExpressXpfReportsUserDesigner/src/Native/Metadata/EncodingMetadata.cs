/*
 * Assigns System.Text.Encoding values a dedicated property-grid editor, found by theme key,
 * wherever an encoding property appears.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using System.Text;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class EncodingMetadata : IMetadataProvider<Encoding> {
        public void BuildMetadata(MetadataBuilder<Encoding> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Encoding_PropertyGridEditor"));
        }
    }
}
