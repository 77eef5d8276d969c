/*
 * Container item for a RadarAxisX that adds only a cast XRObject property over
 * XRChartElementDiagramContainer.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class RadarAxisXDiagramItem : XRChartElementDiagramContainer {
        public new RadarAxisX XRObject { get { return (RadarAxisX) base.XRObject; } }
    }
}
