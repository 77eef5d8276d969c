/*
 * Pairs a settable Visible flag with a chart pane that is found through a DiagramItemFinder rather
 * than stored.
 */
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class PaneVisibleItem {
        private readonly DiagramItemFinder finder;
        public PaneVisibleItem(DiagramItemFinder finder) {
            this.finder = finder;
        }
        /// <summary>
        /// Looks the item up again on every read. The casts throw if the found item is not a chart
        /// element diagram item wrapping an XY pane.
        /// </summary>
        public XYDiagramPaneBase Pane { get { return (XYDiagramPaneBase)((XRChartElementDiagramItem)finder.FindItem()).XRObject; } }
        public bool Visible { get; set; }
    }
}
