/*
 * Declares two sealed diagram items that add no behavior to their bases. The control variant only
 * fixes its base constructor argument to false.
 */
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public sealed class DefaultXRComponentDiagramItem : SimpleXRComponentDiagramItem {
    }

    public sealed class DefaultXRControlDiagramItem : SimpleXRControlDiagramItem {
        public DefaultXRControlDiagramItem() : base(false) { }
    }
}
