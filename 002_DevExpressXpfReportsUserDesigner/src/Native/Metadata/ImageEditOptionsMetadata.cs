/*
 * Assigns the EditorName property of ImageEditOptions a property grid editor resolved from the
 * theme by key, so the grid edits that property with the themed editor.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class ImageEditOptionsMetadata : IMetadataProvider<ImageEditOptions> {
		public void BuildMetadata(MetadataBuilder<ImageEditOptions> builder) {
			builder.Property(_ => _.EditorName)
				.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ImageEditOptionsEditorName_PropertyGridEditor"));
		}
	}
}
