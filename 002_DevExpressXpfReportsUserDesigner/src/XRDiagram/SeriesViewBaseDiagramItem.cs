/*
 * Adds nothing to XRChartElementDiagramContainer, so all of its behavior is inherited from that
 * container base.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class SeriesViewBaseDiagramItem : XRChartElementDiagramContainer {
    }
}
