/*
 * Makes ChartTitleCollection editable through a collection editor in the property grid, and gives
 * the collection its own editor, looked up by theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ChartTitleCollectionMetadata : IMetadataProvider<ChartTitleCollection> {
        public void BuildMetadata(MetadataBuilder<ChartTitleCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartTitleCollection_PropertyGridEditor"));
        }
    }
}
