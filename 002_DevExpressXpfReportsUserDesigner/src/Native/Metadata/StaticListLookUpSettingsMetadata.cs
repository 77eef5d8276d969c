/*
 * Registers metadata for StaticListLookUpSettings. Only LookUpValues is configured, and it gets
 * the editor template stored under the LookUpValues theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class StaticListLookUpSettingsMetadata : IMetadataProvider<StaticListLookUpSettings> {
        public void BuildMetadata(MetadataBuilder<StaticListLookUpSettings> builder) {
            builder.Property(x => x.LookUpValues)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_LookUpValues_PropertyGridEditor"));
        }
    }
}
