/*
 * Registers property-grid metadata for band collections: the collection is edited through a
 * collection editor, and the grid resolves its editor template from a theme key specific to band
 * collections.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BandCollectionMetadata : IMetadataProvider<BandCollection> {
        public void BuildMetadata(MetadataBuilder<BandCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BandCollection _PropertyGridEditor"));
        }
    }
}
