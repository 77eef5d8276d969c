/*
 * Makes the table-of-contents level collection editable through a collection editor in the
 * property grid and selects its editor template by a theme key. It follows the same two-step
 * pattern as the band collection metadata.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRTableOfContentsLevelCollectionMetadata : IMetadataProvider<XRTableOfContentsLevelCollection> {
        public void BuildMetadata(MetadataBuilder<XRTableOfContentsLevelCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XRTableOfContentsLevelCollection_PropertyGridEditor"));

        }
    }
}
