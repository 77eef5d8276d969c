/*
 * Shows DesignerOptions in the property grid with the shared sub-category editor, the same theme
 * key that several option types here use.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DesignerOptionsMetadata : IMetadataProvider<DesignerOptions> {
        public void BuildMetadata(MetadataBuilder<DesignerOptions> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor"));
        }
    }
}
