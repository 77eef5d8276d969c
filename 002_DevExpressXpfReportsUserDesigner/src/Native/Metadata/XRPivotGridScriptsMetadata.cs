/*
 * Gives every listed script property of XRPivotGridScripts the same property-grid editor, the one
 * stored under the Scripts theme resource key. Seventeen string properties are registered, from
 * OnFieldValueDisplayText through OnPrefilterCriteriaChanged. Each statement has the same shape:
 * select the property with an expression lambda, cast the builder to its generic base, then call
 * PropertyGridEditor with a new PropertyGridEditorThemeKeyExtension. No custom actions or
 * per-property keys are used, so all seventeen properties name one template.
 */
using System;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
  /// <summary>
  /// All seventeen properties are typed string, which is why every statement uses
  /// Property&lt;string&gt; and the same PropertyMetadataBuilderGeneric&lt;XRPivotGridScripts,
  /// string, ...&gt; cast. The lambdas are expression trees checked at compile time, so a renamed
  /// or removed script property fails the build here instead of quietly losing its editor. A new
  /// string script property added to XRPivotGridScripts is not covered by this method; it needs one
  /// more statement of the same shape.
  /// </summary>
  public class XRPivotGridScriptsMetadata : IMetadataProvider<XRPivotGridScripts>
  {
    /// <summary>
    /// Each statement builds its own PropertyGridEditorThemeKeyExtension from an identical key
    /// string, so each property is registered independently. Renaming the Scripts key means editing
    /// all seventeen strings, and missing one leaves that property on the old key while the rest
    /// move. Every call targets a different property, so statement order only sets the order of
    /// registration.
    /// </summary>
    public void BuildMetadata(MetadataBuilder<XRPivotGridScripts> builder)
    {
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnFieldValueDisplayText))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnPrintCell))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnPrintFieldValue))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnPrintHeader))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomSummary))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomGroupInterval))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomChartDataSourceData))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomChartDataSourceRows))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomCellDisplayText))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomCellValue))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomColumnWidth))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomFieldSort))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomServerModeSort))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomFieldValueCells))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomRowHeight))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnCustomUnboundFieldData))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
      ((PropertyMetadataBuilderGeneric<XRPivotGridScripts, string, PropertyMetadataBuilder<XRPivotGridScripts, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPivotGridScripts, string>>) (x => x.OnPrefilterCriteriaChanged))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
    }
  }
}
