/*
 * Sets up the chart ScaleBreakCollection for the property grid. On the same builder it switches on
 * the collection editor and assigns the collection's theme-keyed editor template.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.Controls;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ScaleBreakCollectionMetadata : IMetadataProvider<ScaleBreakCollection> {
        public void BuildMetadata(MetadataBuilder<ScaleBreakCollection> builder) {
            // Both settings apply together to any ScaleBreakCollection the grid shows.
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ScaleBreakCollection_PropertyGridEditor"));
        }
    }
}
