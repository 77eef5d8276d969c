/*
 * Registers themed property grid editors for four ObjectDataSource properties: Constructor,
 * DataMember, DataSource and Parameters. Each Property call selects its member through a lambda
 * and chains PropertyGridEditor, which takes a PropertyGridEditorThemeKeyExtension built from a
 * resource key string. Each property has its own key, so the themes can supply a different editor
 * for each one.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class ObjectDataSourceMetadata : IMetadataProvider<ObjectDataSource> {
		public void BuildMetadata(MetadataBuilder<ObjectDataSource> builder) {
			builder.Property(_ => _.Constructor)
				.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ObjectDataSourceConstructor_PropertyGridEditor"));
		    builder.Property(_ => _.DataMember)
				.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ObjectDataSourceDataMember_PropertyGridEditor"));
		    builder.Property(_ => _.DataSource)
				.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ObjectDataSourceDataSource_PropertyGridEditor"));
			builder.Property(_ => _.Parameters)
				.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ObjectDataSourceParameres_PropertyGridEditor"));
		}
	}
}
