/*
 * Supplies a diagram layers host whose controller uses a fixed ViewportScale of 0.5 and takes its
 * scroll margin from the diagram's ScrollMargin. The base requests its controller through the
 * sealed CreateController. That call is routed to the virtual CreateControllerCore, so subclasses
 * can substitute a controller without touching the sealed override.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram
{
    public class XRLayersHost : LayersHost
    {
        static XRLayersHost()
        {
            DependencyPropertyRegistrator<XRLayersHost>.New()
                .OverrideDefaultStyleKey();
        }
        protected sealed override LayersHostController CreateController()
        {
            return CreateControllerCore();
        }
        /// <summary>
        /// This is the hook subclasses override. The default builds an XRLayersHostController bound
        /// to this host.
        /// </summary>
        protected internal virtual LayersHostController CreateControllerCore()
        {
            return CreateXRLayersHostController();
        }
        XRLayersHostController CreateXRLayersHostController()
        {
            return new XRLayersHostController(this);
        }

        protected class XRLayersHostController : LayersHostController
        {
            public XRLayersHostController(ILayersHost layerHost) : base(layerHost)
            {
            }
            protected override double ViewportScale { get { return 0.5; } }
            protected override ThicknessInfo GetScrollMargin()
            {
                return Diagram.ScrollMargin;
            }
        }
    }
}
