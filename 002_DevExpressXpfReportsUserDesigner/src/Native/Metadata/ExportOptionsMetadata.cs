/*
 * Shows ExportOptions in the property grid with the shared sub-category editor, the same theme key
 * that EmailOptions and DesignerOptions use.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ExportOptionsMetadata : IMetadataProvider<ExportOptions> {
        public void BuildMetadata(MetadataBuilder<ExportOptions> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor"));
        }
    }
}
