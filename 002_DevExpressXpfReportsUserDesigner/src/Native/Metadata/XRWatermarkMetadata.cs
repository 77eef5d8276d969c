/*
 * Gives the watermark object its own property-grid editor, chosen by a watermark-specific theme
 * key and applied to the object itself, not to any single property.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRWatermarkMetadata : IMetadataProvider<XRWatermark> {
        public void BuildMetadata(MetadataBuilder<XRWatermark> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XRWatermark_PropertyGridEditor"));
        }
    }
}
