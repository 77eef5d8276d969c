/*
 * Turns new PointFloat locations into diagram moves. Each value is converted to a diagram point
 * using its item's DPI, and GetParentsOnly filters the pairs by item. The offset from the item's
 * current position is applied to its rotated bounds, keeping size and angle, and all moves run as
 * one move operation. Reset is not supported.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.InteractiveLayout;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Utils;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Reports.UserDesigner.Native;

    sealed class ChangeControlLocationAction : ICustomAction {
        void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram,
            TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, IEnumerable<object> values,
            Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            // Zip pairs components and values by position and stops at the shorter sequence.
            // Example: an item at (10,10) given location (30,15) gets offset (20,5), so its bounds
            // rectangle is shifted by (20,5) with the same size and angle.
            var moves = components.Cast<DiagramItem>().Zip(values.Cast<PointFloat>(), 
                (item, value) => new { item, value = BoundsConverter.ToPoint(value, XRDiagramItemBase.GetDpi(item)) })
                .GetParentsOnly(x => x.item)
                .Select(x=> new { x.item, offset = x.value.OffsetPoint(x.item.Position.InvertPoint()), bounds = x.item.RotatedDiagramBounds() })
                .Select(x => ItemMoveInfo.Resize(x.item, IDiagramItemExtensions.ParentItem(x.item), new Rect_Angle(new Rect(x.bounds.Rect.Location.OffsetPoint(x.offset), x.bounds.Rect.Size), x.bounds.Angle))).ToArray();
            SelectionActions.ExecuteDoMoveItems(diagram, moves, true, null, allowMerge, rootTransaction);
        }

        void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram,
            TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, 
            PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder,
            Func<TRoot, T> getComponent) {
            // A location cannot be reset, so this action always throws.
            throw new NotSupportedException();
        }
    }
}
