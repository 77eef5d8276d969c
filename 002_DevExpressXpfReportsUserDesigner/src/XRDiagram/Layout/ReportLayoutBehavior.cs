/*
 * Lays out a report's design surface as a vertical stack of bands and vertical-band containers
 * that all span the report item's width, and attaches each cross-band control to the bands its top
 * and bottom edges fall in. Immediate updates restack current bounds and then refresh cross bands.
 * Interactive layout measures the report height as the sum of the stacked heights, then writes
 * desired positions for the bands first and the cross bands after. No child or resize limits are
 * imposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	public sealed class ReportLayoutBehavior : ILayoutBehavior<IDiagramItem> {
		/// <summary>
		/// Stacks from offset zero: children of heights 30 and 50 get (0, 0, W, 30) and (0, 30, W,
		/// 50), where W is the report item's width. Each child keeps its own height.
		/// </summary>
		void ILayoutBehavior<IDiagramItem>.UpdateLayout(IDiagramItem item) {
			var offset = 0.0;
			foreach(var subItem in item.NestedItems.Where(x => x is BandDiagramItem || x is VerticalBandsContainerDiagramItem)) {
				var bounds = new Rect(new Point(0, offset), new Size(item.DiagramBounds().Width, subItem.DiagramBounds().Height));
				subItem.SetBounds(bounds);
				offset += subItem.DiagramBounds().Height;
			}
			LayoutBehaviorHelper.UpdateCrossBands((XtraReportDiagramItem)item);
		}
		#region Measure
		/// <summary>
		/// The height is the sum of each child's desired height, or its current height when it has
		/// none. X is reset to 0, while Y and width are kept from the current bounds.
		/// </summary>
		ItemBoundsInfo ILayoutBehavior<IDiagramItem>.MeasureBounds(IDiagramItem item, IDesiredDiagram desiredDiagram) {
			var height = item.DesiredNestedItems(desiredDiagram).Where(x => x is BandDiagramItem || x is VerticalBandsContainerDiagramItem)
				.Select(nestedItem => nestedItem.DesiredBounds(x => x.Rect.Height, () => nestedItem.DiagramBounds().Height, desiredDiagram))
				.Sum();
			return new ItemBoundsInfo(item, new Rect_Angle(new Rect(0, item.DiagramBounds().Y, item.DiagramBounds().Width, height), 0));
		}
		IMeasureInfo ILayoutBehavior<IDiagramItem>.MeasureInfo(IDiagramItem item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) {
			return null;
		}
		/// <summary>
		/// Bands are arranged before cross bands, each pass reading desired items from the same
		/// measured diagram.
		/// </summary>
		void ILayoutBehavior<IDiagramItem>.ArrangeNestedItems(IDiagramItem item, IMeasuredDiagram measuredDiagram) {
			var boundsInfo = item.MoveData(measuredDiagram);
			ArrangeBands(item.DesiredNestedItems(measuredDiagram).Where(x => x is BandDiagramItem || x is VerticalBandsContainerDiagramItem), item, boundsInfo, measuredDiagram);
			ArrangeCrossBands(item.DesiredNestedItems(measuredDiagram).OfType<XRCrossBandControlDiagramItem>(), item, boundsInfo, measuredDiagram);
		}
		void ArrangeBands(IEnumerable<IDiagramItem> bands, IDiagramItem item, ItemMoveData info, IMeasuredDiagram measuredDiagram) {
			var offset = 0.0;
			foreach(var band in bands) {
				var bandInfo = band.DesiredBoundsInfo(measuredDiagram);
				// Uses the desired height when the band has measured bounds and falls back to its
				// current height otherwise, so an unmeasured band keeps its size while being
				// moved.
				var bounds = new Rect(new Point(0, offset), new Size(info.DiagramBounds.Rect.Width, bandInfo.Return(x => x.DiagramBounds.Rect.Height, () => band.DiagramBounds().Height)));
				offset += bounds.Height;
				new ItemBoundsInfo(band, new Rect_Angle(bounds, 0)).WriteMoveData(null, measuredDiagram);
			}
		}
		void ArrangeCrossBands(IEnumerable<XRCrossBandControlDiagramItem> crossBands, IDiagramItem item, ItemMoveData boundsInfo, IMeasuredDiagram measuredDiagram) {
			ILayoutBehavior<IDiagramContainer> layoutBehavior = new DevExpress.Diagram.Core.InteractiveLayout.Native.ContainerLayoutBehavior();
			crossBands.ForEach(crossBand => {
				// Start and end bands are resolved against the whole flattened band tree, not only
				// the direct children passed in.
				crossBand.StartBand = FindStartBand(crossBand, item.DesiredNestedItems(measuredDiagram).OfType<BandDiagramItemBase>(), measuredDiagram);
				crossBand.EndBand = FindEndBand(crossBand, item.DesiredNestedItems(measuredDiagram).OfType<BandDiagramItemBase>(), measuredDiagram);
			});
			// Only cross bands that have desired bounds get their move data written, and their
			// position is not changed here.
			crossBands.Select(x => x.DesiredBoundsInfo(measuredDiagram)).Where(x => x != null).ForEach(x => x.WriteMoveData(null, measuredDiagram));
		}
		#endregion
		/// <summary>
		/// Children are not bounded by this item during interactive moves or resizes.
		/// </summary>
		RectArea ILayoutBehavior<IDiagramItem>.GetMaxChildBounds(IDiagramItem item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) {
			return RectArea.Infinite;
		}
		/// <summary>
		/// Null imposes no minimum size when resizing.
		/// </summary>
		Size? ILayoutBehavior<IDiagramItem>.GetMinResizingSize(IDiagramItem item, Sides sides, IMeasuredDiagram measuredDiagram) {
			return null;
		}
		static BandDiagramItemBase FindStartBand(XRCrossBandControlDiagramItem item, IEnumerable<BandDiagramItemBase> allBands, IMeasuredDiagram measuredDiagram) {
			var bounds = item.DesiredBoundsInfo(measuredDiagram).Return(x => x.DiagramBounds.Rect, () => item.DiagramBounds());
			var toReturn = GetAllBands(allBands, measuredDiagram);
			// The top edge uses a half-open range: with bands A at [0,100) and B at [100,200), a
			// cross band whose top is 100 starts in B.
			var bandItem = toReturn.LastOrDefault(x => x.DiagramBounds().Top <= bounds.Top && x.DiagramBounds().Bottom > bounds.Top);
			// When the hit is a vertical band, the start band is the nearest non-vertical band listed
			// before it, cast to BandDiagramItem. If nothing contains the top edge, the first band is
			// used.
			return bandItem is VerticalBandDiagramItemBase ? (BandDiagramItem)toReturn.TakeWhile(x => x != bandItem).LastOrDefault(x => !(x is VerticalBandDiagramItemBase)) : bandItem ??
				toReturn.FirstOrDefault();
		}
		static IEnumerable<BandDiagramItemBase> GetAllBands(IEnumerable<BandDiagramItemBase> bands, IMeasuredDiagram measuredDiagram) {
			// Walks nested bands recursively and keeps only bands with a parent, excluding
			// detail-report bands and both kinds of container items. Candidates are therefore real
			// bands, including vertical ones.
			return bands.Flatten(x => x.DesiredNestedItems(measuredDiagram).OfType<BandDiagramItemBase>()).Where(x => x.ParentItem() != null && x.BandKind != BandKind.DetailReport &&
				!(x is BandControlsContainerDiagramItem) && !(x is VerticalBandsContainerDiagramItem));
		}
		static BandDiagramItemBase FindEndBand(XRCrossBandControlDiagramItem item, IEnumerable<BandDiagramItemBase> allBands, IMeasuredDiagram measuredDiagram) {
			var bounds = item.DesiredBoundsInfo(measuredDiagram).Return(x => x.DiagramBounds.Rect, () => item.DiagramBounds());
			var toReturn = GetAllBands(allBands, measuredDiagram);
			// The bottom edge belongs to the upper band: with A at [0,100) and B at [100,200), a
			// bottom of 100 matches A, because B's top is not below 100.
			var bandItem = toReturn.LastOrDefault(x => x.DiagramBounds().Top < bounds.Bottom && x.DiagramBounds().Bottom >= bounds.Bottom);
			// A vertical band hit resolves to the item listed right after it in the flattened
			// order.
			if (bandItem is VerticalBandDiagramItemBase) {
				var toReturnList = toReturn.ToList();
				var index = toReturnList.IndexOf(bandItem);
				return (BandDiagramItem)toReturnList[index + 1];
			}
			// If no band contains the bottom edge, the last band in the flattened order is used.
			return bandItem ?? toReturn.LastOrDefault();
		}
	}
}
