/*
 * Provides the collection editor for a report's calculated fields, listing only
 * CalculatedFieldDiagramItem entries and creating new ones through the report diagram's item
 * factory.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class CalculatedFieldCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<CalculatedFieldDiagramItem> {
        static CalculatedFieldCollectionUITypeEditor() {
            DependencyPropertyRegistrator<CalculatedFieldCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }

        public override object CreateItem() {
            var host = ReportModel.DesignerHost;
            var itemFactory = ReportModel.Diagram.ItemFactory;
            // The designer host supplies a valid name for the CalculatedField type, and the
            // factory then wraps the new field in its diagram item.
            return itemFactory(new CalculatedField { Name = host.CreateValidName(typeof(CalculatedField)) });
        }
    }
}
