namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>The controller shared by report items that hold other report controls (bands, panels, lists).</summary>
    public abstract class XRControlDiagramContainerControllerBase : XRDiagramItem.XRDiagramItemController {
        protected XRControlDiagramContainerControllerBase(XRControlDiagramContainerBase item) : base(item) { }
        public new XRControlDiagramContainerBase Item { get { return (XRControlDiagramContainerBase)base.Item; } }
    }
}
