/*
 * Assigns property-grid editors to two XRShape properties: the int LineWidth, under the
 * ShapeLineWidth key, and Shape, of type ShapeBase, under the Shape key.
 */
using System;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting.Shape;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
  public class XRShapeMetadata : IMetadataProvider<XRShape>
  {
    /// <summary>
    /// LineWidth here is an int, unlike XRLine's float LineWidth, which is registered under the
    /// plain LineWidth key, so the two controls' widths are bound to different editor templates.
    /// </summary>
    public void BuildMetadata(MetadataBuilder<XRShape> builder)
    {
      ((PropertyMetadataBuilderGeneric<XRShape, int, PropertyMetadataBuilder<XRShape, int>>) builder.Property<int>((System.Linq.Expressions.Expression<Func<XRShape, int>>) (x => x.LineWidth))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ShapeLineWidth_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRShape, ShapeBase, PropertyMetadataBuilder<XRShape, ShapeBase>>) builder.Property<ShapeBase>((System.Linq.Expressions.Expression<Func<XRShape, ShapeBase>>) (x => x.Shape))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Shape_PropertyGridEditor"));
    }
  }
}
