/*
 * Resizes selected report diagram items from size values as one move operation in the diagram.
 * When the first item is a vertical band with a parent, every item nested in that parent gets one
 * shared height; selected items take the new width and the others keep their own. Otherwise each
 * item is paired with its own value. Both paths build resize infos that keep each item's rotated
 * location and angle, then pass them to SelectionActions.ExecuteDoMoveItems within the root
 * transaction.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using Size = System.Windows.Size;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    internal sealed class ChangeControlSizeAction : ICustomAction {
        public void SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            var diagramItems = components.Cast<DiagramItem>();
            // With returns null when the cast fails, so a first item that is not a band leads to
            // the per-item branch.
            var parentDiagramItem = (diagramItems.FirstOrDefault() as VerticalBandDiagramItemBase)
                .With(x => x.ParentItem);
            if(parentDiagramItem != null) {
                var nestedDiagramItems = parentDiagramItem.NestedItems;
                // This is the floor for the shared height: the largest minimum resizing height
                // among the nested items.
                double maxHeightOfNestedItems = nestedDiagramItems
                    .Select(x => ItemLayoutBehaviorHelper.GetMinResizingSize(x, true, false, null, null, Orientations.None, Sides.All, new DesiredDiagram(diagram)))
                    .Max(x => x.Value.Height);
                // Only the first value is used on this path, and it is converted with the parent's
                // DPI.
                Size newSize = values.Cast<SizeF>()
                    .First().ToSize(XRDiagramItemBase.GetDpi(parentDiagramItem));
                // Example: a requested height of 20 with minimum heights 30 and 25 gives 30, so no
                // nested item is set below the largest minimum.
                double height = Math.Max(newSize.Height, maxHeightOfNestedItems);
                var dtoList = new List<Tuple<DiagramItem, Size>>();
                foreach(var nestedItem in nestedDiagramItems)
                    dtoList.Add(new Tuple<DiagramItem, Size>(nestedItem, new Size(diagramItems.Contains(nestedItem) ? newSize.Width : nestedItem.Width, height)));
                var moveInfo = dtoList.GetParentsOnly(x => x.Item1)
                    .Select(x => new { item = x.Item1, size = x.Item2, bounds = x.Item1.RotatedDiagramBounds() })
                    .Select(x => ItemMoveInfo.Resize(x.item, x.item.ParentItem(), new Rect_Angle(new Rect(x.bounds.Rect.Location, x.size), x.bounds.Angle))).ToArray();
                SelectionActions.ExecuteDoMoveItems(diagram, moveInfo, true, null, allowMerge, rootTransaction, null, false, null);
            }
            else {
                // Zip pairs items with values in order and stops at the shorter sequence, so extra
                // items or values are dropped.
                var moveInfo = diagramItems.Zip(values.Cast<SizeF>(), (item, value) => new { item = item, value = value.ToSize(XRDiagramItemBase.GetDpi(item)) })
                    .GetParentsOnly(x => x.item)
                    .Select(x => new { item = x.item, size = x.value, bounds = x.item.RotatedDiagramBounds() })
                    .Select(x => ItemMoveInfo.Resize(x.item, x.item.ParentItem(), new Rect_Angle(new Rect(x.bounds.Rect.Location, x.size), x.bounds.Angle))).ToArray();
                SelectionActions.ExecuteDoMoveItems(diagram, moveInfo, true, null, allowMerge, rootTransaction, null, false, null);
            }
        }

        public void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            // Resetting a size is not supported, and a call always throws.
            throw new NotSupportedException();
        }
    }
}
