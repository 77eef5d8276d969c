/*
 * Gives the Watermark type's PageRange property a themed property-grid editor; no other Watermark
 * property is configured here.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.XtraPrinting.Drawing;
    public class WatermarkMetadata : IMetadataProvider<Watermark> {
        #region IMetadataProvider<T> Members
        public void BuildMetadata(MetadataBuilder<Watermark> builder) {
            // Property(x => x.PageRange) limits the editor to this one property, unlike the
            // type-level calls in the SubBand and XRBindingCollection providers.
            builder.Property(x => x.PageRange).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PageRange_PropertyGridEditor"));
        }
        #endregion
    }
}
