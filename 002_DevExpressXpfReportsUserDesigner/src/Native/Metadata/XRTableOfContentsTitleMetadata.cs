/*
 * Applies the shared type-converter text editor to the table-of-contents title as a whole, the
 * same editor the level, summary and report use for their own display.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRTableOfContentsTitleMetadata : IMetadataProvider<XRTableOfContentsTitle> {
        public void BuildMetadata(MetadataBuilder<XRTableOfContentsTitle> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
