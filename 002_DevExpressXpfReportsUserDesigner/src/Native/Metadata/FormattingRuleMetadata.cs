/*
 * Sets up FormattingRule in the property grid. The rule itself uses the type-converter
 * string-conversion editor, while its Condition and Formatting members each get a dedicated
 * editor.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FormattingRuleMetadata : IMetadataProvider<FormattingRule> {
        public void BuildMetadata(MetadataBuilder<FormattingRule> builder) {
            // The type-level key governs how the rule object as a whole is shown. The two
            // member-level keys below apply only to Condition and Formatting.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            builder.Property(x => x.Condition).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FormattingRuleCondition_PropertyGridEditor"));
            builder.Property(x => x.Formatting).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Formatting_PropertyGridEditor"));
        }
    }
}
