/*
 * Sets how CalculatedFieldScripts appears in the report designer's property grid. The object as a
 * whole uses the sub-category editor, and its OnGetValue member uses the scripts editor, each
 * looked up by theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class CalculatedFieldScriptsMetadata : IMetadataProvider<CalculatedFieldScripts> {
        public void BuildMetadata(MetadataBuilder<CalculatedFieldScripts> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor"));
            builder.Property(x => x.OnGetValue).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
