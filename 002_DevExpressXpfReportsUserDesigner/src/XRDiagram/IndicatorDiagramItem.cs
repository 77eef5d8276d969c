/*
 * Adds only a typed XRObject view over the base chart element item, cast to Indicator.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class IndicatorDiagramItem : SimpleXRChartElementDiagramItem {
        public new Indicator XRObject { get { return (Indicator) base.XRObject; } }
    }
}
