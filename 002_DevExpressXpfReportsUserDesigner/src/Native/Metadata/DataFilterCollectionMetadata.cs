/*
 * Makes chart DataFilterCollection editable through a collection editor and gives it its own
 * property-grid editor, looked up by theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DataFilterCollectionMetadata : IMetadataProvider<DataFilterCollection> {
        public void BuildMetadata(MetadataBuilder<DataFilterCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataFilterCollection_PropertyGridEditor"));
        }
    }
}
