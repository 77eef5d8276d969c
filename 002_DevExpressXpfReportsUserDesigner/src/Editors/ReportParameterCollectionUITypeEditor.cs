/*
 * Provides a report-designer editor for report parameters; each new item is a fresh Parameter
 * wrapped by the report diagram's item factory as a ParameterDiagramItem.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ReportParameterCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ParameterDiagramItem> {
        static ReportParameterCollectionUITypeEditor() {
            DependencyPropertyRegistrator<ReportParameterCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            return (ParameterDiagramItem)ReportModel.Diagram.ItemFactory(new Parameter());
        }
    }
}
