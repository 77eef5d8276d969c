/*
 * Supplies the annotation diagram item for a series point anchor point. It mirrors the pane
 * variant but casts the anchor point to SeriesPointAnchorPoint.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    internal sealed class ChangeSeriesPointOfAnchorPointAction : ChangeAnchorPointBase<SeriesPointAnchorPoint> {
        public ChangeSeriesPointOfAnchorPointAction() : base(x => (SeriesPointAnchorPoint)x.XRObject.AnchorPoint) { }
        protected override AnnotationDiagramItem GetAnnotationDiagramItem(XRDiagramControl diagram, SeriesPointAnchorPoint realComponent) {
            // The anchor point's owner is the annotation and its chart container is the XRChart.
            // The chart's diagram item then builds the annotation item.
            var ownedElement = (DevExpress.XtraCharts.Native.IOwnedElement)realComponent;
            var chartControl = (XRChart)ownedElement.ChartContainer;
            var chartAnnotation = (Annotation)ownedElement.Owner;
            var chartDiagramItem = (XRChartDiagramItem)diagram.RootItem.Factory.GetModel(chartControl);
            return (AnnotationDiagramItem)chartDiagramItem.ItemFactory(chartAnnotation);
        }
    }
}
