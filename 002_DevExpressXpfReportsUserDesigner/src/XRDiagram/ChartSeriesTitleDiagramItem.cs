/*
 * Diagram item for a series title, exposing it through a typed XRObject.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using DevExpress.XtraCharts;
    public class ChartSeriesTitleDiagramItem : XRChartElementDiagramItem {
        public new SeriesTitle XRObject { get { return (SeriesTitle)base.XRObject; } }
    }
}
