/*
 * Sets property grid metadata for CalculatedField. Expression gets a dedicated editor template.
 * DataMember, DataSource, DisplayName and FieldType are each tied to
 * SetPropertyWithUpdateDataSourcesAction as their custom action.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class CalculatedFieldMetadata : IMetadataProvider<CalculatedField> {
        public void BuildMetadata(MetadataBuilder<CalculatedField> builder) {
            builder.Property(x => x.Expression)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_CalculatedFieldExpression_PropertyGridEditor"));
            // The same action type is attached to all four of these properties, so they share one
            // handling type. A new property that needs the same handling must be registered the
            // same way.
            builder.Property(x => x.DataMember)
                .CustomAction(typeof(SetPropertyWithUpdateDataSourcesAction));
            builder.Property(x => x.DataSource)
                .CustomAction(typeof(SetPropertyWithUpdateDataSourcesAction));
            builder.Property(x => x.DisplayName)
                .CustomAction(typeof(SetPropertyWithUpdateDataSourcesAction));
            builder.Property(x => x.FieldType)
                .CustomAction(typeof(SetPropertyWithUpdateDataSourcesAction));
        }
    }
}
