/*
 * Exposes the diagram item's Initialize call as a public extension that its attributes hide from
 * designers and code completion.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System.ComponentModel;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public static class XRDiagramItemExtensions {
        public static void ForceInitialize(this XRDiagramItem item, object control, object owner) { item.Initialize(control, owner); }
    }
}
