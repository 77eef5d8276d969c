/*
 * Assigns property-grid editors to four sparkline properties, each resolved by theme key. The
 * DataSource and DataMember keys are the same ones report-level data binding uses, so sparklines
 * share those editors.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRSparklineMetadata : IMetadataProvider<XRSparkline> {
        public void BuildMetadata(MetadataBuilder<XRSparkline> builder) {
            builder.Property(x => x.DataSource).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
            builder.Property(x => x.DataMember).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor"));
            // DataAdapter gets the generic editor that shows the value as text through its type
            // converter, not a dedicated adapter editor.
            builder.Property(x => x.DataAdapter).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            // View uses its own sparkline-view editor key.
            builder.Property(x => x.View).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SparklineView_PropertyGridEditor"));
        }
    }
}
