/*
 * Registers property-grid metadata for SubBand through the DevExpress fluent metadata builder,
 * giving the SubBand type as a whole one themed editor instead of configuring any single property.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner;
    using DevExpress.XtraReports.Native;
    public class SubBandMetadata : IMetadataProvider<SubBand> {
        #region IMetadataProvider<T> Members
        public void BuildMetadata(MetadataBuilder<SubBand> builder) {
            // The editor is looked up by theme resource key, and XRBindingCollection uses this
            // same key, so the two types share one editor template.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
        #endregion
    }
}
