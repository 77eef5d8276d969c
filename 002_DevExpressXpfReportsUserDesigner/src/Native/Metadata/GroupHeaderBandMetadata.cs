/*
 * Gives the DrillDownControl property of GroupHeaderBand its property grid editor by theme key.
 * DetailBandMetadata uses the same key, so one editor resource serves both band types.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class GroupHeaderBandMetadata : IMetadataProvider<GroupHeaderBand> {
        public void BuildMetadata(MetadataBuilder<GroupHeaderBand> builder) {
            builder.Property(_ => _.DrillDownControl)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DrillDownControl_PropertyGridEditor"));
        }
    }
}
