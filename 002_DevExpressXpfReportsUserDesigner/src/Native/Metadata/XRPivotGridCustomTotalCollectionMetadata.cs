/*
 * Marks XRPivotGridCustomTotalCollection at class level as edited through a collection editor and
 * gives it the grid editor stored under its own theme resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI.PivotGrid;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
  public class XRPivotGridCustomTotalCollectionMetadata : IMetadataProvider<XRPivotGridCustomTotalCollection>
  {
    public void BuildMetadata(MetadataBuilder<XRPivotGridCustomTotalCollection> builder)
    {
      // Class-level settings apply to the collection type itself. XRPivotGridFieldMetadata assigns
      // this same key to the CustomTotals property as well.
      DevExpress.Xpf.Diagram.Native.UseCollectionEditorAttributeFluentAPIExtension.UseCollectionEditor<XRPivotGridCustomTotalCollection>((ClassMetadataBuilder<XRPivotGridCustomTotalCollection>) builder);
      ((MetadataBuilderBase<XRPivotGridCustomTotalCollection, ClassMetadataBuilder<XRPivotGridCustomTotalCollection>>) builder).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XRPivotGridCustomTotalCollection_PropertyGridEditor"));
    }
  }
}
