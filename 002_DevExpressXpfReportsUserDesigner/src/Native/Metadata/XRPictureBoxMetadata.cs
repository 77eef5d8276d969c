/*
 * Builds designer metadata for XRPictureBox. ImageSource, ImageUrl and Sizing each get a custom
 * action type. ImageUrl and ImageAlignment each also get a property-grid editor, looked up by
 * theme resource key.
 */
using System;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
  public class XRPictureBoxMetadata : IMetadataProvider<XRPictureBox>
  {
    public void BuildMetadata(MetadataBuilder<XRPictureBox> builder)
    {
      // ImageSource gets only an action type; no editor key is registered for it in this method.
      CustomActionAttributeFluentAPIExtension.CustomAction<XRPictureBox, ImageSource>(builder.Property<ImageSource>((System.Linq.Expressions.Expression<Func<XRPictureBox, ImageSource>>) (x => x.ImageSource)), typeof (PictureBoxWithAutoSizeModeImageSourceAction));
      // The editor is set first, and CustomAction is then applied to the builder that
      // PropertyGridEditor returns, so the editor key and the action type both go on the ImageUrl
      // property entry.
      CustomActionAttributeFluentAPIExtension.CustomAction<XRPictureBox, string>(((PropertyMetadataBuilderGeneric<XRPictureBox, string, PropertyMetadataBuilder<XRPictureBox, string>>) builder.Property<string>((System.Linq.Expressions.Expression<Func<XRPictureBox, string>>) (x => x.ImageUrl))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ImageUrl_PropertyGridEditor")), typeof (PictureBoxWithAutoSizeModeImageUrlAction));
      // Sizing, of type ImageSizeMode, gets its own action type. ImageAlignment, in the next
      // statement, is the only one of the four properties given an editor but no action.
      CustomActionAttributeFluentAPIExtension.CustomAction<XRPictureBox, ImageSizeMode>(builder.Property<ImageSizeMode>((System.Linq.Expressions.Expression<Func<XRPictureBox, ImageSizeMode>>) (x => x.Sizing)), typeof (PictureBoxWithAutoSizeModeImageSizeModeAction));
      ((PropertyMetadataBuilderGeneric<XRPictureBox, ImageAlignment, PropertyMetadataBuilder<XRPictureBox, ImageAlignment>>) builder.Property<ImageAlignment>((System.Linq.Expressions.Expression<Func<XRPictureBox, ImageAlignment>>) (x => x.ImageAlignment))).PropertyGridEditor((object) new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ImageAlignment_PropertyGridEditor"));
    }
  }
}
