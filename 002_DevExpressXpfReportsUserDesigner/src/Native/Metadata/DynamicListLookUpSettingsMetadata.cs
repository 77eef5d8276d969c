/*
 * Describes property grid editing for DynamicListLookUpSettings. DataSource and DataMember each
 * get their own editor template and their own custom action type. ValueMember, DisplayMember and
 * SortMember share a single binding-data editor template whose key marks it as the variant without
 * parameters.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Core.PropertyGrid.Dialogs;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native.Services;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DynamicListLookUpSettingsMetadata : IMetadataProvider<DynamicListLookUpSettings> {
        public void BuildMetadata(MetadataBuilder<DynamicListLookUpSettings> builder) {
            // DataSource and DataMember are given different action types, so each keeps its own
            // handling when set. Swapping one for the other would change which action runs for
            // that property.
            builder.Property(x => x.DataSource)
                .CustomAction(typeof(DynamicLookUpSettingsAffectDataSourceAction))
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
            builder.Property(x => x.DataMember)
                .CustomAction(typeof(DynamicLookUpSettingsAffectDataMemberAction))
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor"));
            // These three members reuse one theme key. Changing that template changes the editor
            // for all three at once.
            builder.Property(x => x.ValueMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor"));
            builder.Property(x => x.DisplayMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor"));
            builder.Property(x => x.SortMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor"));
        }
    }
}
