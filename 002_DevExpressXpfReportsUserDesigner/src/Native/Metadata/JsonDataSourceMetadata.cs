/*
 * Points the property grid at a theme-keyed editor for the JsonSource property of JsonDataSource.
 * The property is selected through a lambda, so renaming it breaks compilation instead of the
 * lookup.
 */
using DevExpress.DataAccess.Json;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class JsonDataSourceMetadata : IMetadataProvider<JsonDataSource> {
		public void BuildMetadata(MetadataBuilder<JsonDataSource> builder) {
			builder.Property(_ => _.JsonSource)
				.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_JsonSource_PropertyGridEditor"));
		}
	}
}
