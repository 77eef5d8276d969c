/*
 * Attaches the theme's filter-criteria editor to the Criteria property of XRPrefilter, so the
 * pivot grid prefilter's criteria are edited in the property grid through that keyed editor.
 */
using DevExpress.Data.Filtering;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI.PivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class XRPrefilterMetadata : IMetadataProvider<XRPrefilter> {
		public void BuildMetadata(MetadataBuilder<XRPrefilter> builder) {
			builder.Property(_ => _.Criteria)
				.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FilterCriteria_PropertyGridEditor"));
		}
	}
}
