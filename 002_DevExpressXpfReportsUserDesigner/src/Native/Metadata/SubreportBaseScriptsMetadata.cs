/*
 * Registers a themed property-grid editor for the SubreportBaseScripts type through the DevExpress
 * metadata builder.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.XtraReports.UI;
	using DevExpress.Xpf.Reports.UserDesigner.Themes;
	public class SubreportBaseScriptsMetadata : IMetadataProvider<SubreportBaseScripts> {
		#region IMetadataProvider<T> Members
		public void BuildMetadata(MetadataBuilder<SubreportBaseScripts> builder) {
			// The editor is set at type level, not on a named property, and its key is the
			// sub-category editor key that XRChart also uses.
			builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor"));
		}
		#endregion
	}
}
