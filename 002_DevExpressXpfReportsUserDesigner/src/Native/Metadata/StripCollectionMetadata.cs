/*
 * Sets up the chart StripCollection for the property grid. On one builder it switches on the
 * collection editor and gives the collection its theme-keyed editor template.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.Controls;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class StripCollectionMetadata : IMetadataProvider<StripCollection> {
        public void BuildMetadata(MetadataBuilder<StripCollection> builder) {
            // Both settings apply together to any StripCollection in the grid.
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_StripCollection_PropertyGridEditor"));
        }
    }
}
