/*
 * Marks the three summary script events, OnRowChanged, OnGetResult and OnReset, as script
 * properties. Each uses the Scripts editor key, the same key report-level script events use.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRSummaryEventsMetadata : IMetadataProvider<XRSummaryEvents> {
        public void BuildMetadata(MetadataBuilder<XRSummaryEvents> builder) {
            // The key is repeated on each line rather than shared, so changing the script editor
            // means editing all three.
            builder.Property(x => x.OnRowChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnGetResult).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnReset).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
