/*
 * Registers property-grid metadata for XRLine: the designer's property grid shows its float
 * LineWidth with the editor template found under the LineWidth theme resource key.
 */
using System;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
  public class XRLineMetadata : IMetadataProvider<XRLine>
  {
    /// <summary>
    /// The lambda is an expression tree that names the property, so renaming LineWidth breaks
    /// compilation here.
    /// </summary>
    public void BuildMetadata(MetadataBuilder<XRLine> builder) => ((PropertyMetadataBuilderGeneric<XRLine, float, PropertyMetadataBuilder<XRLine, float>>) builder.Property<float>((System.Linq.Expressions.Expression<Func<XRLine, float>>) (x => x.LineWidth))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_LineWidth_PropertyGridEditor"));
  }
}
