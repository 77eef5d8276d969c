/*
 * Sets up the data-binding properties of a report base in the property grid. Data source, member,
 * filter and adapter get themed editors, and XmlDataPath also gets a custom action and a
 * validation rule. The rule has two functions: one decides pass or fail, the other supplies the
 * error text. Each function tries on its own to load a data set from the path, so a single check
 * can read the path's source more than once.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XtraReportBaseMetadata : IMetadataProvider<XtraReportBase> {
        public void BuildMetadata(MetadataBuilder<XtraReportBase> builder) {
            builder.Property(x => x.DataSource).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
            builder.Property(x => x.DataMember).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor"));
            builder.Property(x => x.FilterString).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ReportFilterString_PropertyGridEditor"));
            builder.Property(x => x.DataAdapter).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            builder.Property(x => x.XmlDataPath)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XmlDataPath_PropertyGridEditor"))
                .CustomAction(typeof(SetPropertyWithUpdateDataSourcesAction))
                .MatchesRule(x => {
                    // The path counts as valid only if a data set can be built from it. The loaded
                    // data set itself is discarded.
                    try {
                        XmlDataHelper.CreateDataSetByXmlUrl(x, true);
                    }
                    catch {
                        return false;
                    }
                    return true;
                }, x => {
                    try {
                        XmlDataHelper.CreateDataSetByXmlUrl(x, true);
                    }
                    catch (System.Exception ex) {
                        return ex.Message;
                    }
                    return null;
                });
        }
    }
}
