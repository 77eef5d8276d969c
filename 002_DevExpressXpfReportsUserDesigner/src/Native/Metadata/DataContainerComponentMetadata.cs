/*
 * Gives DataContainerComponent dedicated property-grid editors for its two data-binding members.
 * DataSource and DataMember each get their own theme-keyed editor, and no type-level editor is set
 * here.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DataContainerComponentMetadata : IMetadataProvider<DataContainerComponent> {
        public void BuildMetadata(MetadataBuilder<DataContainerComponent> builder) {
            // DataSource and DataMember use separate editor keys, so changing one key leaves the
            // other property's editor unchanged.
            builder.Property(x => x.DataSource).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
            builder.Property(x => x.DataMember).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor"));
        }
    }
}
