/*
 * Registers property-grid metadata for XRBindingCollection, giving the whole type one themed
 * editor through the DevExpress metadata builder.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    public class XRBindingCollectionMetadata : IMetadataProvider<XRBindingCollection> {
        #region IMetadataProvider<T> Members
        public void BuildMetadata(MetadataBuilder<XRBindingCollection> builder) {
            // This key is the same one used for SubBand and for XRChart.DataAdapter, so all three
            // resolve to one editor template.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
        #endregion
    }
}
