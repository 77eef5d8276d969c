/*
 * Configures FormattingRuleCollection for the property grid. It uses a collection editor, is
 * tagged with the HideInChartDesigner grid key, and gets its own theme-keyed editor.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FormattingRuleCollectionMetadata : IMetadataProvider<FormattingRuleCollection> {
        public void BuildMetadata(MetadataBuilder<FormattingRuleCollection> builder) {
            builder.UseCollectionEditor();
            // Only this collection carries the HideInChartDesigner key; the other collection types
            // in this document get a collection editor without it.
            builder.PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FormattingRuleCollection_PropertyGridEditor"));
        }
    }
}
