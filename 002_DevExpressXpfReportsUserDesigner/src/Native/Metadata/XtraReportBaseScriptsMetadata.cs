/*
 * Routes the three report-base script events, OnDataSourceDemanded, OnBandHeightChanged and
 * OnDataSourceRowChanged, to the shared Scripts editor key, the same one summary events use.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XtraReportBaseScriptsMetadata : IMetadataProvider<XtraReportBaseScripts> {
        public void BuildMetadata(MetadataBuilder<XtraReportBaseScripts> builder) {
            // Each event is registered separately with the same key, so a new script event needs
            // its own Property call with that key.
            builder.Property(x => x.OnDataSourceDemanded).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnBandHeightChanged).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnDataSourceRowChanged).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
