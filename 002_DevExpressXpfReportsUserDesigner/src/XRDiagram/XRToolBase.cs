/*
 * Abstract base for tools that create report diagram items; subclasses build the item in
 * CreateItemOverride, and CreateItemCore forwards to it. DefaultAction inserts a new item without
 * dragging: it sizes the item, picks a container, then centers and snaps the item there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRToolBase : ItemTool, IXRTool {
		readonly XRDiagramControl diagram;

		protected XRToolBase(XRDiagramControl diagram) {
			Guard.ArgumentNotNull(diagram, "diagram");
			this.diagram = diagram;
		}
		protected abstract DiagramItem CreateItemOverride(XRDiagramControl diagram);

		public override void DefaultAction(IDiagramControl diagram) {
			var item = CreateItem(diagram, false);
			try {
				item.SetBounds(new Rect(item.Position, DefaultItemSize ?? item.Bounds().Size));
				// Walks up from the primary selection through its parents and takes the first item
				// whose controller accepts the new item, falling back to the diagram root.
				var owner = diagram.PrimarySelection.Unfold(x => x.ParentItem(), x => x == null)
					.Where(t => t.Controller.CanAddItemsCore(item.Yield()))
					.FirstOrDefault() ?? diagram.RootItem();
				// Only a Detail band may go straight into the root; any other item that would land
				// there is dropped, and nothing is added.
				if(owner is IDiagramRoot) {
					owner = (item as BandDiagramItem).If(x => x.BandKind == BandKind.Detail) != null ? owner : null;
				}
				if(owner == null)
					return;
				DiagramControlActions.MaybeAdd(
					diagram.FindInsertTarget(owner.Yield(), item.Yield(), item.Yield(), null,
						target => {
							// For the root, centers on the visible viewport, or on the page bounds
							// when there is none; for other targets, centers on the target's
							// bounds. The snapped location of that centered rectangle becomes the
							// insert offset.
							var mainItem = (target as IDiagramRoot)
								.Return(x => x.Diagram.GetViewPortDiagramBounds().GetValueOrDefault(x.Diagram.Controller.ActualPageBounds),
										() => target.DiagramBounds());
							var positionRect = MathHelper.GetCenteredRect(MathHelper.GetCenter(mainItem), item.Bounds().Size);
							var snapInfo = diagram.GetSnapInfo(null, () => target, true, false);
							var snapResult = snapInfo.SnapRectLocation(positionRect, default(Point));
							return new OffSetData(default(Point), snapResult.Result.Location);
						},
						ItemsActionSource.Clipboard, 
						false,
						(_, offset, __, ___) => offset.To),
					diagram
				);
			}
			finally {
				// Runs even on the early return, clearing the created item's logical parent.
				item.SetLogicalParent(null);
			}
		}

		protected sealed override IDiagramItem CreateItemCore(IDiagramControl diagram, ItemUsage itemUsageKind) {
			return CreateItemOverride((XRDiagramControl)diagram);
		}

		XRDiagramControl IXRTool.Diagram { get { return diagram; } }
		DiagramTool IXRTool.Tool { get { return this; } }
	}
}
