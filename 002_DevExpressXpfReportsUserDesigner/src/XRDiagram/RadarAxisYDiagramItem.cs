/*
 * Container item for a RadarAxisY that adds only a cast XRObject property over
 * XRChartElementDiagramContainer.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class RadarAxisYDiagramItem : XRChartElementDiagramContainer {
        public new RadarAxisY XRObject { get { return (RadarAxisY) base.XRObject; } }
    }
}
