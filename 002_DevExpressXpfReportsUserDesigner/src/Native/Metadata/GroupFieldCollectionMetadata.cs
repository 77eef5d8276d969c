/*
 * Makes GroupFieldCollection editable through a collection editor and gives it its own
 * property-grid editor, looked up by theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class GroupFieldCollectionMetadata : IMetadataProvider<GroupFieldCollection> {
        public void BuildMetadata(MetadataBuilder<GroupFieldCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_GroupFieldCollection_PropertyGridEditor"));
        }
    }
}
