using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner {
    // The members of the surface that name the report's own item and command sets.
    public partial class XRDiagramControl {
        public BaseXRCommands XRCommands { get; set; }
        public BaseXREditorCommands XREditorCommands { get; set; }
        public new XtraReportDiagramItem RootItem { get { return base.RootItem as XtraReportDiagramItem; } set { base.RootItem = value; } }
        // The surface's root is the report's item.
        protected override DevExpress.Xpf.Diagram.DiagramRoot CreateRootItem() { return new XtraReportDiagramItem(this); }
        protected partial class XRDiagramController {
            // Property changes on several selected report items go through the report's own actions (style priority, layout).
            protected internal override DevExpress.Diagram.Core.Native.IMultipleItemsActions CreateMultipleItemsActions(bool allowMerge) {
                return new XRDiagram.Native.XRDiagramMultipleItemsActions((XRDiagramControl)Diagram, allowMerge);
            }
        }
    }
}
