/*
 * Gives the subreport's ReportSourceUrl property its own property-grid editor, found through a
 * theme key; no other subreport property is configured by this provider.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRSubreportMetadata : IMetadataProvider<XRSubreport> {
        public void BuildMetadata(MetadataBuilder<XRSubreport> builder) {
            builder.Property(x => x.ReportSourceUrl).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ReportSourceUrl_PropertyGridEditor"));
        }
    }
}
