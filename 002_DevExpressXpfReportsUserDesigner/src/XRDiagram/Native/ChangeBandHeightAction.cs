/*
 * Applies new band heights by resizing the diagram items that hold them, not by writing a height
 * property. Each selected component is mapped to its resizable item. Each value is converted from
 * report units to diagram units at that item's DPI. The item is then resized in place, keeping its
 * width, location and rotation. All resizes run as one move operation in the caller's transaction,
 * and reset throws NotSupportedException.
 */
using DevExpress.Mvvm.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class ChangeBandHeightAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			var items = new List<BandDiagramItemBase>();
			foreach (var item in components) {
				var diagramItem = getComponent(item);
				var band = diagramItem as BandDiagramItem;
				var vbc = diagramItem as VerticalBandsContainerDiagramItem;
				// Vertical-bands containers are resized directly. Other bands resolve to their
				// controls container, and when the item is not a BandDiagramItem, With yields null
				// and the item is tried as a sub-band.
				if (vbc != null)
					items.Add(vbc);
				else
					items.Add(band.With(x => x.BandControlsContainer) ?? diagramItem as SubBandDiagramItem);
			}
			// Zip pairs items with values by position and drops any surplus on either side.
			var moveEntries =
				items.Zip(values.Cast<float>(), (item, value) => new { item, value = BoundsConverter.ToDouble(value, item.GetDpi()) })
				.Select(x => new { x.item, size = new Size(x.item.Width, x.value), bounds = x.item.RotatedDiagramBounds() })
				.Select(x => ItemMoveInfo.Resize(x.item, x.item.ParentItem(), new Rect_Angle(new Rect(x.bounds.Rect.Location, x.size), x.bounds.Angle)))
				.ToArray();
			SelectionActions.ExecuteDoMoveItems(diagram, moveEntries, true, allowMerge: allowMerge, rootTransaction: rootTransaction, restoreSelection: null);

		}

		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			throw new System.NotSupportedException();
		}
	}
}
