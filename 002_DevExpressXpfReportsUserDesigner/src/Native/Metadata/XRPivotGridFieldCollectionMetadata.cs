/*
 * Applies class-level designer metadata to XRPivotGridFieldCollection: it is edited through a
 * collection editor, and its property-grid editor is the template under the
 * XRPivotGridFieldCollection theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI.PivotGrid;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
  public class XRPivotGridFieldCollectionMetadata : IMetadataProvider<XRPivotGridFieldCollection>
  {
    public void BuildMetadata(MetadataBuilder<XRPivotGridFieldCollection> builder)
    {
      // The cast gives the builder the class-level type that UseCollectionEditor is declared for;
      // the next statement casts it again to reach PropertyGridEditor.
      DevExpress.Xpf.Diagram.Native.UseCollectionEditorAttributeFluentAPIExtension.UseCollectionEditor<XRPivotGridFieldCollection>((ClassMetadataBuilder<XRPivotGridFieldCollection>) builder);
      ((MetadataBuilderBase<XRPivotGridFieldCollection, ClassMetadataBuilder<XRPivotGridFieldCollection>>) builder).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XRPivotGridFieldCollection_PropertyGridEditor"));
    }
  }
}
