/*
 * Gives the OnBandLevelChanged script of GroupBandScripts the scripts editor. No type-level editor
 * is set here, unlike CalculatedFieldScripts.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class GroupBandScriptsMetadata : IMetadataProvider<GroupBandScripts> {
        public void BuildMetadata(MetadataBuilder<GroupBandScripts> builder) {
            builder.Property(x => x.OnBandLevelChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
