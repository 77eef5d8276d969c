/*
 * Sets up the report's property-grid metadata. The report itself is shown through the
 * type-converter text editor. Several properties get editors, custom actions or a type converter,
 * and two are hidden. When a global script permission manager exists and denies script execution,
 * the script-related properties are hidden too, so the grid depends on that setting at the moment
 * BuildMetadata runs.
 */
using System.Drawing.Printing;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Security;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XtraReportMetadata : IMetadataProvider<XtraReport> {
        public void BuildMetadata(MetadataBuilder<XtraReport> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            builder.Property(x => x.PrinterName).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PrinterName_PropertyGridEditor"));
            builder.Property(x => x.PaperKind).CustomAction(typeof(AffectsPageSizeAction));
            builder.Property(x => x.ReportUnit).CustomAction(typeof(AffectsReportUnit));
            builder.Property(x => x.Margins).TypeConverter<XRMarginsTypeConverterEx>();
            builder.Property(x => x.DataSourceSchema).Hidden();
            builder.Property(x => x.ScriptReferences).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_StringCollection_PropertyGridEditor"));
            builder.Property(x => x.StyleSheetPath).Hidden();
            // Without a global permission manager the check is skipped and the script properties
            // stay visible. When they are hidden, ScriptReferences is hidden even though it was
            // given an editor above.
            if(ScriptPermissionManager.GlobalInstance != null && ScriptPermissionManager.GlobalInstance.ScriptExecutionMode == ExecutionMode.Deny) {
                builder.Property(x => x.Scripts).Hidden();
                builder.Property(x => x.ScriptReferences).Hidden();
                builder.Property(x => x.ScriptLanguage).Hidden();
            }
        }
    }
}
