using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    // The controller that draws the item's XRAdorner (borders and binding icon).
    public abstract partial class XRDiagramItem {
        /// <summary>The controller of items drawn with an XRAdorner (borders and binding icon).</summary>
        public class XRDiagramItemController : XRDiagramItemControllerBase {
            public XRDiagramItemController(XRDiagramItem item) : base(item) { }
            protected virtual XRAdorner CreateXRAdorner() { return new XRAdorner(Item); }
            protected internal override IEnumerable<IAdorner> CreateAdorners() {
                return base.CreateAdorners().Concat(new IAdorner[] { Diagram.CreateAdorner(CreateXRAdorner()) });
            }
        }
    }
}
