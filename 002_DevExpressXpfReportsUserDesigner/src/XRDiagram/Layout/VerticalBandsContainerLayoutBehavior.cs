/*
 * Lays out a container of vertical bands as a single row: children are placed side by side from x
 * = 0 in list order. The container's height follows the tallest child plus its top padding, while
 * its width is left as set. Measuring, arranging and minimum-size queries reuse the list layout
 * behavior and its helpers, then adjust the results for the row. Child bound limits come from a
 * stack layout behavior whose predicate accepts every item.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    public sealed class VerticalBandsContainerLayoutBehavior : ILayoutBehavior<IDiagramContainerBase> {
        static readonly ILayoutBehavior<IDiagramContainerBase> listLayoutBehavior = new ListLayoutBehavior();
        static readonly ILayoutBehavior<IDiagramContainerBase> stackLayoutBehavior = new StackLayoutBehavior(x => true);

        void ILayoutBehavior<IDiagramContainerBase>.UpdateLayout(IDiagramContainerBase item) {
            var totalVerticalOffset = item.DiagramBounds().Height;
            var totalHeight = 0d;
            // Only VerticalBandDiagramItemBase children are moved. totalHeight is the running left
            // offset, so widths 100 and 150 put the bands at x 0 and 100.
            foreach(var nestedItem in item.NestedItems.Where(x => x is VerticalBandDiagramItemBase)) {
                var bounds = new Rect(new Point(totalHeight, 0), nestedItem.DiagramBounds().Size);
                nestedItem.SetBounds(bounds);
                totalHeight += nestedItem.DiagramBounds().Width;
            }
            // The height uses every nested item, not only vertical bands: heights 40 and 60 with
            // top padding 20 give 80, and an empty container gets just the padding.
            var maxWidth = !item.NestedItems.Any() ? 0 : item.NestedItems.Max(x => x.DiagramBounds().Height);
            item.SetBounds(new Rect(item.Position, new Size(item.Bounds().Width, maxWidth + item.ActualPadding.Top)));
        }

        IMeasureInfo ILayoutBehavior<IDiagramContainerBase>.MeasureInfo(IDiagramContainerBase item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) {
            return listLayoutBehavior.MeasureInfo(item, info, desiredDiagram);
        }

        ItemBoundsInfo ILayoutBehavior<IDiagramContainerBase>.MeasureBounds(IDiagramContainerBase item, IDesiredDiagram desiredDiagram) {
            var desiredNestedItems = item.DesiredNestedItems(desiredDiagram);
            foreach(var nestedDesiredItem in desiredNestedItems) {
                var itemHeight = nestedDesiredItem.DiagramBounds().Height;
                var desiredItemHeight = nestedDesiredItem.DesiredBounds(x => x.Rect.Height, () => nestedDesiredItem.DiagramBounds().Height, desiredDiagram);
                var delta = desiredItemHeight - itemHeight;
                // The first child whose height changes decides the result, and later children are
                // not checked: current 50, desired 70 and padding 20 give a container height of
                // 90.
                if(delta != 0)
                    return new ItemBoundsInfo(item, new Rect_Angle(new Rect(item.DiagramBounds().X, item.DiagramBounds().Y, item.DiagramBounds().Width, nestedDesiredItem.DiagramBounds().Height + item.ActualPadding.Top + delta), 0));
            }
            // With no changed child, the height is the tallest desired child height plus the top
            // padding, or 0 when there are no children.
            var maxWidth = desiredNestedItems.Any() ? desiredNestedItems.Select(nestedItem => nestedItem.DesiredBounds(x => x.Rect.Height, () => nestedItem.DiagramBounds().Height, desiredDiagram)).Max() : 0;
            maxWidth = desiredNestedItems.Any() ? maxWidth + item.ActualPadding.Top : maxWidth;
            return new ItemBoundsInfo(item, new Rect_Angle(new Rect(item.DiagramBounds().X, item.DiagramBounds().Y, item.DiagramBounds().Width, maxWidth), 0));
        }

        void ILayoutBehavior<IDiagramContainerBase>.ArrangeNestedItems(IDiagramContainerBase item, IMeasuredDiagram measuredDiagram) {
            var boundsInfo = item.MoveData(measuredDiagram);
            var arrangeHint = item.ArrangeHint(measuredDiagram) as ListArrangeHint;
            if(arrangeHint == null)
                arrangeHint = new ListArrangeHint(((ListMeasureInfo)item.DesiredMeasureInfo(measuredDiagram)).Return(x => x.BoundedCellsInvalidatedSides, () => Sides.None));
            var directionArrangeHint = arrangeHint;
            var stickyOrientations = item.StickyOrientations(measuredDiagram);
            // Children that already have desired bounds keep them; the others get adjusted bounds
            // anchored by the list helper.
            var nestedItemsBounds = item.DesiredNestedItems(measuredDiagram).Select(nestedItem => nestedItem.DesiredBoundsInfo(measuredDiagram) ?? ContainerLayoutBehaviorHelper.CalculateNestedItemAdjustedBounds(item, boundsInfo, stickyOrientations, item.DesiredActualPadding(measuredDiagram), nestedItem, ListLayoutBehaviorHelper.GetNestedItemAnchors(item, directionArrangeHint.BoundedCellsInvalidatedSides, nestedItem), true, false)).ToList();
            AffectDeletedBoundaryCells(item, boundsInfo, measuredDiagram, ref nestedItemsBounds);
            ListLayoutBehaviorHelper.WriteNestedItemsMoveData(item, boundsInfo, nestedItemsBounds, directionArrangeHint, measuredDiagram);
        }

        /// <summary>
        /// Re-packs the arranged bounds left to right from 0, keeping each child's top and size,
        /// and writes them back into the same list by index so no gap is left between children;
        /// widths 100 and 150 give lefts 0 and 100.
        /// </summary>
        void AffectDeletedBoundaryCells(IDiagramContainerBase item, ItemMoveData itemBounds, IMeasuredDiagram measuredDiagram, ref System.Collections.Generic.List<ItemBoundsInfo> nestedItemsBounds) {
            if(nestedItemsBounds.Count == 0)
                return;
            var left = 0d;
            var result = new System.Collections.Generic.List<ItemBoundsInfo>();
            foreach(var nestedItemBounds in nestedItemsBounds) {
                var bounds = new Rect(new Point(left, nestedItemBounds.DiagramBounds.Rect.Top), nestedItemBounds.DiagramBounds.Rect.Size);
                left += bounds.Width;
                result.Add(new ItemBoundsInfo(nestedItemBounds.Item, new Rect_Angle(bounds, 0)));
            }
            for(int i = 0; i < result.Count; i++)
                nestedItemsBounds[i] = result[i];
        }

        RectArea ILayoutBehavior<IDiagramContainerBase>.GetMaxChildBounds(IDiagramContainerBase item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) {
            return stackLayoutBehavior.GetMaxChildBounds(item, child, side, measuredDiagram);
        }

        Nullable<Size> ILayoutBehavior<IDiagramContainerBase>.GetMinResizingSize(IDiagramContainerBase item, Sides sides, IMeasuredDiagram measuredDiagram) {
            var size = listLayoutBehavior.GetMinResizingSize(item, sides, measuredDiagram);
            // An empty container or a missing list minimum gives a zero size; otherwise the top
            // padding is added to the list's minimum height.
            if(!size.HasValue || !item.NestedItems.Any())
                return new Size(0, 0);
            return new Size(size.Value.Width, size.Value.Height + item.ActualPadding.Top);
        }
    }
}
