/*
 * Supplies the annotation diagram item for a pane anchor point, so the shared anchor-point logic
 * in the base class can act on it.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    internal sealed class ChangePaneOfAnchorPointAction : ChangeAnchorPointBase<PaneAnchorPoint> {
        public ChangePaneOfAnchorPointAction() : base(x => (PaneAnchorPoint)x.XRObject.AnchorPoint) { }
        protected override AnnotationDiagramItem GetAnnotationDiagramItem(XRDiagramControl diagram, PaneAnchorPoint realComponent) {
            // Walks from the anchor point to its owning chart and annotation. It then gets the
            // chart's diagram item from the factory and builds the annotation item from it.
            var ownedElement = (DevExpress.XtraCharts.Native.IOwnedElement)realComponent;
            var chartControl = (XRChart)ownedElement.ChartContainer;
            var chartAnnotation = (Annotation)ownedElement.Owner;
            var chartDiagramItem = (XRChartDiagramItem)diagram.RootItem.Factory.GetModel(chartControl);
            return (AnnotationDiagramItem)chartDiagramItem.ItemFactory(chartAnnotation);
        }
    }
}
