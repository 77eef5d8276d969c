/*
 * Gives the CustomTotals property of XRPivotGridField the grid editor keyed for
 * XRPivotGridCustomTotalCollection, which is the same key XRPivotGridCustomTotalCollectionMetadata
 * sets at class level, so the property and its collection type name one template.
 */
using System;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI.PivotGrid;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
  public class XRPivotGridFieldMetadata : IMetadataProvider<XRPivotGridField>
  {
    /// <summary>
    /// No collection-editor marking is made on the property itself; that call appears only in the
    /// collection type's own metadata.
    /// </summary>
    public void BuildMetadata(MetadataBuilder<XRPivotGridField> builder) => ((PropertyMetadataBuilderGeneric<XRPivotGridField, XRPivotGridCustomTotalCollection, PropertyMetadataBuilder<XRPivotGridField, XRPivotGridCustomTotalCollection>>) builder.Property<XRPivotGridCustomTotalCollection>((System.Linq.Expressions.Expression<Func<XRPivotGridField, XRPivotGridCustomTotalCollection>>) (x => x.CustomTotals))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XRPivotGridCustomTotalCollection_PropertyGridEditor"));
  }
}
