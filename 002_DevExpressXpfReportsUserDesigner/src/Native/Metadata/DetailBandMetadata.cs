/*
 * Binds the DrillDownControl property of DetailBand to a property grid editor resolved from the
 * theme by key. GroupHeaderBandMetadata uses the same key, so one editor resource serves both band
 * types.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DetailBandMetadata : IMetadataProvider<DetailBand> {
        public void BuildMetadata(MetadataBuilder<DetailBand> builder) {
            builder.Property(_ => _.DrillDownControl)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DrillDownControl_PropertyGridEditor"));
        }
    }
}
