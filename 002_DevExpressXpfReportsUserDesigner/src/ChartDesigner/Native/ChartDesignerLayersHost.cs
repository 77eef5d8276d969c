/*
 * Swaps in a layers-host controller for the chart designer whose display offset is fixed at the
 * origin. Layers hosted here are therefore placed without any shift that the base controller would
 * compute.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using System.Windows;

    public class ChartDesignerLayersHost : XRLayersHost {
        protected internal override LayersHostController CreateControllerCore() {
            return new ChartDesignerLayersHostController(this);
        }
        protected class ChartDesignerLayersHostController : LayersHostController {
            public ChartDesignerLayersHostController(ILayersHost layerHost) : base(layerHost) { }
            /// <summary>
            /// Always (0, 0), so layer content is not moved relative to the host.
            /// </summary>
            protected override Point GetDisplayOffset() {
                return new Point(0, 0);
            }
        }
    }
}
