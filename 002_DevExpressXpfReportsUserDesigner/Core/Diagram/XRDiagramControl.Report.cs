using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner {
    // The members of the surface that name the report's own item and command sets.
    public partial class XRDiagramControl {
        public BaseXRCommands XRCommands { get; set; }
        public BaseXREditorCommands XREditorCommands { get; set; }
        public new XtraReportDiagramItem RootItem { get { return base.RootItem as XtraReportDiagramItem; } set { base.RootItem = value; } }
    }
}
