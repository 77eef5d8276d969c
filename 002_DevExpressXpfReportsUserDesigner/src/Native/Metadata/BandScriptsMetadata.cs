/*
 * Registers property grid metadata for BandScripts. Any BandScripts value is shown with the editor
 * template stored under the sub-category theme key, and no member-level rules are added.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BandScriptsMetadata : IMetadataProvider<BandScripts> {
        public void BuildMetadata(MetadataBuilder<BandScripts> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor"));
        }
    }
}
