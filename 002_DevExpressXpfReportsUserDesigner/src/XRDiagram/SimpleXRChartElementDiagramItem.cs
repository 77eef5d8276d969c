/*
 * Abstract layer over XRChartElementDiagramItem with no members; the legend, strip, title and
 * similar chart items inherit through it.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public abstract class SimpleXRChartElementDiagramItem : XRChartElementDiagramItem {
    }
}
