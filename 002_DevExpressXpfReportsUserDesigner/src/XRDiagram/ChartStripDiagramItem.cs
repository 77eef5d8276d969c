/*
 * Adds no members of its own, so the strip item gets all its behavior from
 * SimpleXRChartElementDiagramItem.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartStripDiagramItem : SimpleXRChartElementDiagramItem {
    }
}
