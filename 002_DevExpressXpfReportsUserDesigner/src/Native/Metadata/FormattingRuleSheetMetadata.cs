/*
 * Makes FormattingRuleSheet editable through a collection editor and gives the sheet its own
 * property-grid editor, looked up by theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FormattingRuleSheetMetadata : IMetadataProvider<FormattingRuleSheet> {
        public void BuildMetadata(MetadataBuilder<FormattingRuleSheet> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FormattingRuleSheet_PropertyGridEditor"));
        }
    }
}
