/*
 * Lays out a sub-band diagram item. Measuring, maximum child bounds and minimum resizing size are
 * handed to one shared container layout behavior. Table-of-contents and page-break items nested in
 * the sub-band are stretched to its width less the diagram's right padding. This happens both on a
 * direct layout update and when nested items are arranged in a measure pass, which also passes the
 * sub-band's sticky orientations down.
 */
using DevExpress.Mvvm.Native;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Internal;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	sealed class SubBandLayoutBehavior : ILayoutBehavior<SubBandDiagramItem> {
		/// <summary>
		/// One static instance serves every SubBandLayoutBehavior for the calls it handles.
		/// </summary>
		static readonly ILayoutBehavior<IDiagramContainerBase> containerLayoutBehavior = new DevExpress.Diagram.Core.InteractiveLayout.Native.ContainerLayoutBehavior();
		void ILayoutBehavior<SubBandDiagramItem>.UpdateLayout(SubBandDiagramItem item) {
			XRDiagramControl control = XRDiagramItemBase.GetDiagram(item);
			if (control == null)
				return;
			IEnumerable<DiagramItem> tocItems = item.NestedItems.Where(x => x is XRTableOfContentsDiagramItem || x is XRPageBreakDiagramItem);
			foreach(var tocItem in tocItems) {
				Rect bounds = item.Bounds();
				Rect tocBounds = tocItem.Bounds();
				// Example: a sub-band 650 wide with RightPadding 50 gives a width of 600. If the
				// result is 0 or less, the item keeps its old width. X becomes 0, and the top and
				// height are kept.
				double width = bounds.Width - XRDiagramItemBase.GetDiagram(item).RightPadding;
				Rect newTocBounds = new Rect(0, tocBounds.Top, width > 0 ? width : tocBounds.Width, tocBounds.Height);
				tocItem.SetBounds(newTocBounds);
			}
		}
		ItemBoundsInfo ILayoutBehavior<SubBandDiagramItem>.MeasureBounds(SubBandDiagramItem item, IDesiredDiagram desiredDiagram) {
			return containerLayoutBehavior.MeasureBounds(item, desiredDiagram);
		}
		IMeasureInfo ILayoutBehavior<SubBandDiagramItem>.MeasureInfo(SubBandDiagramItem item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) {
			return containerLayoutBehavior.MeasureInfo(item, info, desiredDiagram);
		}
		void ILayoutBehavior<SubBandDiagramItem>.ArrangeNestedItems(SubBandDiagramItem item, IMeasuredDiagram measuredDiagram) {
			ItemMoveData info = item.MoveData(measuredDiagram);
			Orientations parentStickyOrientations = item.StickyOrientations(measuredDiagram);
			// Invalidated items are skipped when the parent's sticky orientations are copied.
			foreach(IDiagramItem nestedItem in item.DesiredNestedItems(measuredDiagram).Where(x => !ItemLayoutBehaviorHelper.IsInvalidated(x, measuredDiagram))) {
				nestedItem.SetStickyOrientations(measuredDiagram, parentStickyOrientations);
			}
			// Items with desired bounds have them coerced. Items without them get bounds computed
			// by the container helper from the parent's move data, padding and the item's anchors.
			// Null results are dropped before move data is written. The cast needs measuredDiagram
			// to be a DesiredDiagram over an XRDiagramControl.
			item.DesiredNestedItems(measuredDiagram)
				.Select(x => x.DesiredBoundsInfo(measuredDiagram)
				.With(boundsInfo => CoerceBoundsInfo((XRDiagramControl)((DesiredDiagram)measuredDiagram).diagram, info, boundsInfo)) ?? ContainerLayoutBehaviorHelper.CalculateNestedItemAdjustedBounds((DevExpress.Diagram.Core.IDiagramItem)item, info, item.StickyOrientations(measuredDiagram), item.DesiredActualPadding(measuredDiagram), x, x.Anchors, false, true))
				.Where(x => x != null)
				.ForEach(x => ItemLayoutBehaviorHelper.WriteMoveData(x, null, measuredDiagram));
		}
		private ItemBoundsInfo CoerceBoundsInfo(XRDiagramControl control, ItemMoveData parentAdjustmentInfo, ItemBoundsInfo boundsInfo) {
			// Places the item at the parent's X with the parent's width less RightPadding, keeps
			// its top and height, and sets its angle to 0. Any other item is returned unchanged.
			if(boundsInfo.Item is XRTableOfContentsDiagramItem || boundsInfo.Item is XRPageBreakDiagramItem) {
				Rect bounds = parentAdjustmentInfo.DiagramBounds.Rect;
				Rect tocBounds = boundsInfo.DiagramBounds.Rect;
				Rect newTocBounds = new Rect(bounds.X, tocBounds.Top, bounds.Width - control.RightPadding, tocBounds.Height);
				return new ItemBoundsInfo(boundsInfo.Item, new Rect_Angle(newTocBounds, 0));
			}
			return boundsInfo;
		}
		RectArea ILayoutBehavior<SubBandDiagramItem>.GetMaxChildBounds(SubBandDiagramItem item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) {
			return containerLayoutBehavior.GetMaxChildBounds(item, child, side, measuredDiagram);
		}
		Size? ILayoutBehavior<SubBandDiagramItem>.GetMinResizingSize(SubBandDiagramItem item, Sides sides, IMeasuredDiagram measuredDiagram) {
			return containerLayoutBehavior.GetMinResizingSize(item, sides, measuredDiagram);
		}
	}
}
