/*
 * Attaches property-grid editors to five data-related properties of XRPivotGrid: DataSource,
 * DataMember, DataAdapter, OLAPConnectionString and Prefilter. Each call picks a property through
 * an expression lambda and passes a theme resource key wrapped in
 * PropertyGridEditorThemeKeyExtension. DataSource, DataMember and OLAPConnectionString each get a
 * key of their own. DataAdapter and Prefilter share the UseTypeConverterToStringConversion key,
 * which XRRichText's Text property also uses.
 */
using System;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
  /// <summary>
  /// This provider registers editors only; it sets no custom actions or collection-editor markings
  /// for this control.
  /// </summary>
  public class XRPivotGridMetadata : IMetadataProvider<DevExpress.XtraReports.UI.XRPivotGrid>
  {
    /// <summary>
    /// DataSource and DataAdapter are typed object, so their calls use Property&lt;object&gt;.
    /// DataMember and OLAPConnectionString are strings, and Prefilter is XRPrefilter. Changing the
    /// template under the shared UseTypeConverterToStringConversion key changes the editor for
    /// DataAdapter and Prefilter at once.
    /// </summary>
    public void BuildMetadata(MetadataBuilder<DevExpress.XtraReports.UI.XRPivotGrid> builder)
    {
      ((PropertyMetadataBuilderGeneric<DevExpress.XtraReports.UI.XRPivotGrid, object, PropertyMetadataBuilder<DevExpress.XtraReports.UI.XRPivotGrid, object>>) builder.Property<object>((System.Linq.Expressions.Expression<Func<DevExpress.XtraReports.UI.XRPivotGrid, object>>) (x => x.DataSource))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<DevExpress.XtraReports.UI.XRPivotGrid, string, PropertyMetadataBuilder<DevExpress.XtraReports.UI.XRPivotGrid, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<DevExpress.XtraReports.UI.XRPivotGrid, string>>) (x => x.DataMember))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<DevExpress.XtraReports.UI.XRPivotGrid, object, PropertyMetadataBuilder<DevExpress.XtraReports.UI.XRPivotGrid, object>>) builder.Property<object>((System.Linq.Expressions.Expression<Func<DevExpress.XtraReports.UI.XRPivotGrid, object>>) (x => x.DataAdapter))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<DevExpress.XtraReports.UI.XRPivotGrid, string, PropertyMetadataBuilder<DevExpress.XtraReports.UI.XRPivotGrid, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<DevExpress.XtraReports.UI.XRPivotGrid, string>>) (x => x.OLAPConnectionString))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_OLAPConnectionString_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<DevExpress.XtraReports.UI.XRPivotGrid, XRPrefilter, PropertyMetadataBuilder<DevExpress.XtraReports.UI.XRPivotGrid, XRPrefilter>>) builder.Property<XRPrefilter>((System.Linq.Expressions.Expression<Func<DevExpress.XtraReports.UI.XRPivotGrid, XRPrefilter>>) (x => x.Prefilter))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
    }
  }
}
