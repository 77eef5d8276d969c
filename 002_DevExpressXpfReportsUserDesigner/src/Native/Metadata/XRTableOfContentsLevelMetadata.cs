/*
 * Shows a table-of-contents level in the property grid through the shared editor that turns the
 * value into text with its type converter. The editor is applied to the whole object rather than
 * to one property.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRTableOfContentsLevelMetadata : IMetadataProvider<XRTableOfContentsLevel> {
        public void BuildMetadata(MetadataBuilder<XRTableOfContentsLevel> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
