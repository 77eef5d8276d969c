/*
 * Registers metadata for the LookUpSettings type itself. Only FilterString is configured, and it
 * gets the parameter filter-string editor template.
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
    public class LookUpSettingsMetadata : IMetadataProvider<LookUpSettings> {
        public void BuildMetadata(MetadataBuilder<LookUpSettings> builder) {
            // The dynamic-list and static-list settings types have their own providers in this
            // namespace for their own members. This entry covers FilterString only.
            builder.Property(x => x.FilterString)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ParameterFilterString_PropertyGridEditor"));
        }
    }
}
