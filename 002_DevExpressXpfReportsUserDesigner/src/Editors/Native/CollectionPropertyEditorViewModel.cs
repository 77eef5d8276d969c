/*
 * Carries a report diagram item and a selected object together. The constructor rejects a null for
 * either one through Guard before assigning anything, and the private setters keep both values
 * fixed after construction.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class CollectionPropertyEditorViewModel : ImmutableObject {
        public XtraReportDiagramItem Report { get; private set; }
        public object SelectedObject { get; private set; }

        public CollectionPropertyEditorViewModel(XtraReportDiagramItem report, object selectedObject) {
            Guard.ArgumentNotNull(report, "report");
            Guard.ArgumentNotNull(selectedObject, "selectedObject");
            Report = report;
            SelectedObject = selectedObject;
        }
    }
}
