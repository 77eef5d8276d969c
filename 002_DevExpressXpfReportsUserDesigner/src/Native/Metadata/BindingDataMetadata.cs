/*
 * Supplies property grid metadata for BindingData. Every BindingData value is edited with the
 * template stored under the BindingData theme key, and no individual properties are configured.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BindingDataMetadata : IMetadataProvider<BindingData> {
        public void BuildMetadata(MetadataBuilder<BindingData> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingData_PropertyGridEditor"));
        }
    }
}
