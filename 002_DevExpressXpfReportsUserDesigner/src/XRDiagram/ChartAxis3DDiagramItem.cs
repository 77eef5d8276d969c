/*
 * Diagram item for a 3D chart axis, exposing it through a typed XRObject.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using DevExpress.XtraCharts;
    public class ChartAxis3DDiagramItem : XRChartElementDiagramItem {
        public new Axis3D XRObject { get { return (Axis3D)base.XRObject; } }
    }
}
