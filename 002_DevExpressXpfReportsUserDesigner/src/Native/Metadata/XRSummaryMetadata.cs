/*
 * Configures summaries in the property grid. The summary as a whole is shown as text through its
 * type converter, and FormatString gets a dedicated editor plus a validation rule.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRSummaryMetadata : IMetadataProvider<XRSummary> {
        public void BuildMetadata(MetadataBuilder<XRSummary> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            builder.Property(x => x.FormatString).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FormatString_PropertyGridEditor")).
                MatchesRule(x => {
                    // A null or empty format string means no formatting, so it is accepted without
                    // validation.
                    if(string.IsNullOrEmpty(x))
                        return true;

					// Any exception from ValidateFormatString makes the rule fail. No message
					// function is given, unlike the XmlDataPath rule, so no error text is
					// supplied.
					try {
						StringHelper.ValidateFormatString(x);
						return true;
					}
					catch {
						return false;
					}
                });
        }
    }
}
