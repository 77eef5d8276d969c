/*
 * Base diagram item for report controls that contain other controls. It reports auto-adjusted
 * bounds, a non-scaled-size layout and no snap scope, and ignores values assigned through those
 * interface setters. Its controller supplies a ContainerLayoutBehavior as its layout traits.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Internal;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRControlDiagramContainer : XRControlDiagramContainerBase, IDiagramContainerBase, IDiagramItem {
		protected XRControlDiagramContainer(bool supportInplaceEditing) : base(supportInplaceEditing) { }
		AdjustBoundaryBehavior IDiagramContainerBase.AdjustBoundsBehavior {
			get { return AdjustBoundaryBehavior.AutoAdjust; }
			set { ; }
		}
		ContainerLayout IDiagramContainerBase.Layout {
			get { return ContainerLayout.NonScaledSize; }
			set { ; }
		}
		bool IDiagramContainerBase.IsSnapScope {
			get { return false; }
			set { ; }
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRControlDiagramContainerController(this);
		}
		protected class XRControlDiagramContainerController : XRControlDiagramContainerControllerBase {
			public XRControlDiagramContainerController(XRControlDiagramContainer item) : base(item) {
			}
			public new XRControlDiagramContainer Item { get { return (XRControlDiagramContainer)base.Item; } }
			/// <summary>
			/// The traits are built for the item typed as IDiagramContainerBase, so they use the
			/// fixed values from the interface members above.
			/// </summary>
			internal override LayoutTraits GetLayoutTraits() {
				return LayoutTraits.Create<IDiagramContainerBase>(Item, new ContainerLayoutBehavior());
			}
		}
	}
}
