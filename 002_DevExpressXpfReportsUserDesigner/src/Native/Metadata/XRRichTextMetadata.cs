/*
 * Configures XRRichText's Text and Lines properties for the designer. Each gets a grid editor by
 * theme resource key and the ChangeRichTextRtfAction action type. Text uses the
 * UseTypeConverterToStringConversion key, which it shares with XRPivotGrid. Lines, a string array,
 * uses the StringCollection key.
 */
using System;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
  public class XRRichTextMetadata : IMetadataProvider<XRRichText>
  {
    public void BuildMetadata(MetadataBuilder<XRRichText> builder)
    {
      // As with ImageUrl in XRPictureBoxMetadata, the editor is set on the property builder first,
      // and CustomAction is applied to the builder that call returns.
      CustomActionAttributeFluentAPIExtension.CustomAction<XRRichText, string>(((PropertyMetadataBuilderGeneric<XRRichText, string, PropertyMetadataBuilder<XRRichText, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRRichText, string>>) (x => x.Text))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor")), typeof (ChangeRichTextRtfAction));
      // Lines is bound to the same action type as Text, so both properties point at
      // ChangeRichTextRtfAction.
      CustomActionAttributeFluentAPIExtension.CustomAction<XRRichText, string[]>(((PropertyMetadataBuilderGeneric<XRRichText, string[], PropertyMetadataBuilder<XRRichText, string[]>>) builder.Property<string[]>((System.Linq.Expressions.Expression<Func<XRRichText, string[]>>) (x => x.Lines))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_StringCollection_PropertyGridEditor")), typeof (ChangeRichTextRtfAction));
    }
  }
}
