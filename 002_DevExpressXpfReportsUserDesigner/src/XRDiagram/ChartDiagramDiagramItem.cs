/*
 * Has an empty body and derives directly from XRChartElementDiagramItem rather than from the
 * simple chart element layer.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartDiagramDiagramItem : XRChartElementDiagramItem {
    }
}
