// Stand-in for DevExpress (Diagram.Core: transactions, undo, item moves and geometry helpers), written from 002's calls.
// Real but plain behaviour: a transaction records undo steps, moves set bounds and owners; no routing or snapping.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Diagram.Core.Native {
    public static partial class TransactionExtensions {
        /// <summary>Runs redo(input) now; undo turns the state back and is recorded on the transaction.</summary>
        public static void Execute<TIn, TOut>(this ITransaction transaction, TIn input, Func<TIn, TOut> redo, Func<TOut, TIn> undo) {
            Execute(transaction, input, redo, undo, null);
        }
        public static void Execute<TIn, TOut>(this ITransaction transaction, TIn input, Func<TIn, TOut> redo, Func<TOut, TIn> undo, object mergeKey) {
            TIn currentInput = input;
            TOut state = redo(currentInput);
            transaction.AddAction(() => state = redo(currentInput), () => currentInput = undo(state));
        }
    }
}

namespace DevExpress.Diagram.Core {
    /// <summary>A list of undoable steps; undo runs them backwards.</summary>
    public sealed class Transaction : ITransaction {
        readonly List<Tuple<Action, Action>> steps = new List<Tuple<Action, Action>>();
        public void AddAction(Action redo, Action undo) { steps.Add(Tuple.Create(redo, undo)); }
        public bool IsEmpty { get { return steps.Count == 0; } }
        public void Undo() { for(int i = steps.Count - 1; i >= 0; i--) steps[i].Item2(); }
        public void Redo() { foreach(var step in steps) step.Item1(); }
    }
    public sealed partial class UndoManager {
        readonly Stack<Transaction> undoStack = new Stack<Transaction>();
        readonly Stack<Transaction> redoStack = new Stack<Transaction>();
        public bool CanUndo { get { return undoStack.Count > 0; } }
        public bool CanRedo { get { return redoStack.Count > 0; } }
        public void Execute(Action<ITransaction> action) {
            var transaction = new Transaction();
            action(transaction);
            if(transaction.IsEmpty) return;
            undoStack.Push(transaction);
            redoStack.Clear();
        }
        public void Undo() { if(CanUndo) { var t = undoStack.Pop(); t.Undo(); redoStack.Push(t); } }
        public void Redo() { if(CanRedo) { var t = redoStack.Pop(); t.Redo(); undoStack.Push(t); } }
    }
}

namespace DevExpress.Diagram.Core.Native {
    using DevExpress.Diagram.Core;
    public static class DiagramControlExtensions {
        public static void Execute(this IDiagramControl diagram, Action<ITransaction> action) { diagram.UndoManager.Execute(action); }
        /// <summary>Runs the action as one undoable step, then selects the items the selection info names.</summary>
        public static void Execute(this IDiagramControl diagram, Action<ITransaction> action, TransactionContext context, RestoreSelectionInfo restoreSelection = null) {
            diagram.UndoManager.Execute(action);
            if(restoreSelection != null)
                restoreSelection.Restore(diagram);
        }
        public static IDiagramItem RootItem(this IDiagramControl diagram) { return diagram.RootItem; }
        /// <summary>Runs the action inside the given root transaction, or as one undoable step.</summary>
        public static void Execute(this IDiagramControl diagram, Action<ITransaction> action, TransactionContext context, TransactionWithContext rootTransaction, bool allowMerge = false) {
            SelectionActions.Execute(diagram, action, context, rootTransaction, allowMerge);
        }
    }
    public static class IDiagramItemExtensions {
        public static IDiagramItem ParentItem(this IDiagramItem item) { return item == null ? null : item.Owner; }
        public static Rect Bounds(this IDiagramItem item) { return new Rect(item.Position, new Size(Math.Max(0, item.Width), Math.Max(0, item.Height))); }
        public static void SetBounds(this IDiagramItem item, Rect bounds) { item.Position = bounds.Location; item.Width = bounds.Width; item.Height = bounds.Height; }
        /// <summary>The bounds in root coordinates: the positions of all owners are added.</summary>
        public static Rect DiagramBounds(this IDiagramItem item) {
            Rect bounds = item.Bounds();
            for(IDiagramItem owner = item.Owner; owner != null; owner = owner.Owner)
                bounds.Offset(owner.Position.X, owner.Position.Y);
            return bounds;
        }
        public static Rect_Angle RotatedDiagramBounds(this IDiagramItem item) { return new Rect_Angle(item.DiagramBounds(), item.Angle); }
        public static DiagramItemFinder<T> GetFinder<T>(this T item) where T : class, IDiagramItem { return new DiagramItemFinder<T>(item); }
        public static IEnumerable<IDiagramItem> GetParentsIncludingSelf(this IDiagramItem item) {
            for(IDiagramItem current = item; current != null; current = current.Owner) yield return current;
        }
        public static bool IsInDiagram(this IDiagramItem item) { return item.GetParentsIncludingSelf().Last() is IDiagramRoot; }
        /// <summary>The surface the item's root sits on, or null while detached.</summary>
        public static IDiagramControl GetRootDiagram(this IDiagramItem item) {
            var root = item.GetParentsIncludingSelf().Last() as DevExpress.Xpf.Diagram.DiagramItem;
            return root == null ? null : DevExpress.Xpf.Diagram.DiagramItemExtensions.GetDiagram(root);
        }
    }
    public static class RectExtensions {
        public static Rect SetLeft(this Rect rect, double left) { return new Rect(new Point(left, rect.Y), new Size(Math.Max(0, rect.Right - left), rect.Height)); }
        public static Rect SetRight(this Rect rect, double right) { return new Rect(rect.X, rect.Y, Math.Max(0, right - rect.X), rect.Height); }
        /// <summary>Along the orientation: sets the rectangle's size (width for Horizontal, height for Vertical).</summary>
        public static Rect SetSize(this OrientationKind orientation, Rect rect, double size) {
            return orientation == OrientationKind.Horizontal ? new Rect(rect.X, rect.Y, Math.Max(0, size), rect.Height) : new Rect(rect.X, rect.Y, rect.Width, Math.Max(0, size));
        }
        /// <summary>Along the orientation: sets the rectangle's position (left for Horizontal, top for Vertical).</summary>
        public static Rect SetLocation(this OrientationKind orientation, Rect rect, double location) {
            return orientation == OrientationKind.Horizontal ? new Rect(location, rect.Y, rect.Width, rect.Height) : new Rect(rect.X, location, rect.Width, rect.Height);
        }
    }
    public static class PointExtensions {
        public static Point ScalePoint(this Point point, double scale) { return new Point(point.X * scale, point.Y * scale); }
        public static Point OffsetPoint(this Point point, Point offset) { return new Point(point.X + offset.X, point.Y + offset.Y); }
        public static Point InvertPoint(this Point point) { return new Point(-point.X, -point.Y); }
    }
    public static partial class MathHelper {
        public static Point GetCenter(Rect rect) { return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2); }
        public static Rect GetCenteredRect(Point center, Size size) { return new Rect(new Point(center.X - size.Width / 2, center.Y - size.Height / 2), size); }
        public static Point GetOffset(Point from, Point to) { return new Point(to.X - from.X, to.Y - from.Y); }
        public static Rect SetSize(Rect rect, Size size) { return new Rect(rect.Location, size); }
        public static Rect RectFromPoints(Point a, Point b) { return new Rect(a, b); }
        public static bool IsDragGesture(Point current, Point start, double minDistance) { return Math.Abs(current.X - start.X) >= minDistance || Math.Abs(current.Y - start.Y) >= minDistance; }
        public static double RemoveBias(double value, double baseValue, double epsilon) { return Math.Abs(value - baseValue) < epsilon ? baseValue : value; }
        /// <summary>Rotates the rectangle's centre around the given point; the angle adds to the rectangle's own.</summary>
        public static Rect_Angle RotateAt(Rect_Angle bounds, double angle, Point center) {
            double radians = angle * Math.PI / 180;
            Point c = GetCenter(bounds.Rect);
            double dx = c.X - center.X, dy = c.Y - center.Y;
            var rotated = new Point(center.X + dx * Math.Cos(radians) - dy * Math.Sin(radians), center.Y + dx * Math.Sin(radians) + dy * Math.Cos(radians));
            return new Rect_Angle(GetCenteredRect(rotated, bounds.Rect.Size), bounds.Angle + angle);
        }
    }
    public static class DiagramLinqExtensions {
        /// <summary>Keeps the entries whose item has no ancestor among the other entries' items.</summary>
        public static IEnumerable<T> GetParentsOnly<T>(this IEnumerable<T> source, Func<T, IDiagramItem> getItem) {
            var list = source.ToList();
            var items = new HashSet<IDiagramItem>(list.Select(getItem));
            return list.Where(x => !getItem(x).GetParentsIncludingSelf().Skip(1).Any(items.Contains)).ToList();
        }
    }
    /// <summary>One planned change of an item: a move into an owner at an index, a resize or a delete.</summary>
    public class ItemMoveInfo {
        protected ItemMoveInfo(IDiagramItem item, IDiagramItem owner, Rect_Angle? bounds, int? index, bool delete) { Item = item; Owner = owner; Bounds = bounds; Index = index; IsDelete = delete; }
        public IDiagramItem Item { get; private set; }
        public IDiagramItem Owner { get; private set; }
        public Rect_Angle? Bounds { get; private set; }
        public int? Index { get; private set; }
        public bool IsDelete { get; private set; }
        public static ItemMoveInfo Move(IDiagramItem item, IDiagramItem owner, Rect_Angle bounds, int index) { return new ItemMoveInfo(item, owner, bounds, index, false); }
        public static ItemMoveInfo Move(IDiagramItem item, IDiagramItem owner, Rect_Angle bounds) { return new ItemMoveInfo(item, owner, bounds, null, false); }
        public static ItemMoveInfo Resize(IDiagramItem item, IDiagramItem owner, Rect_Angle bounds) { return new ItemMoveInfo(item, owner, bounds, null, false); }
        public static ItemMoveInfo Delete(IDiagramItem item) { return new ItemMoveInfo(item, item.Owner, null, null, true); }
    }
    public static class DiagramPropertyActions {
        /// <summary>Sets a property of one item and records the old value for undo.</summary>
        public static void SetItemProperty(ITransaction transaction, IDiagramItem item, object value, PropertyDescriptor property) {
            object oldValue = property.GetValue(item);
            property.SetValue(item, value);
            transaction.AddAction(() => property.SetValue(item, value), () => property.SetValue(item, oldValue));
        }
    }
    public static class PropertyActions {
        public static void SetProperty<T>(ITransaction transaction, object value, T component, PropertyDescriptor property, Func<T, IItemFinder<T>> getFinder, object mergeKey = null) {
            object oldValue = property.GetValue(component);
            property.SetValue(component, value);
            transaction.AddAction(() => property.SetValue(component, value), () => property.SetValue(component, oldValue));
        }
        public static void SetMultipleItemsPropertyValues<TRoot, T>(ITransaction transaction, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values,
            Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent, object mergeKey = null) {
            foreach(var pair in components.Zip(values, (c, v) => new { c, v }))
                SetProperty(transaction, pair.v, getComponent(pair.c), property, null, null);
        }
        public static void ResetMultipleItemsPropertyValues<TRoot, T>(ITransaction transaction, IEnumerable<TRoot> components, PropertyDescriptor property,
            Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent, object mergeKey = null) {
            foreach(var component in components.Select(getComponent)) {
                object oldValue = property.GetValue(component);
                property.ResetValue(component);
                object newValue = property.GetValue(component);
                transaction.AddAction(() => property.SetValue(component, newValue), () => property.SetValue(component, oldValue));
            }
        }
    }
    public static class SelectionActions {
        /// <summary>Runs the action as one undoable step: inside the given root transaction, or on the diagram's undo manager.</summary>
        public static void Execute(IDiagramControl diagram, Action<ITransaction> action, TransactionContext context = TransactionContext.Default, TransactionWithContext rootTransaction = null, bool allowMerge = false,
            RestoreSelectionInfo restoreSelectionInfo = null) {
            ExecuteCore(diagram, action, rootTransaction);
            if(restoreSelectionInfo != null)
                restoreSelectionInfo.Restore(diagram);
        }
        static void ExecuteCore(IDiagramControl diagram, Action<ITransaction> action, TransactionWithContext rootTransaction) {
            if(rootTransaction != null)
                action(rootTransaction.Transaction);
            else
                diagram.UndoManager.Execute(action);
        }
        public static void ExecuteDoMoveItems(IDiagramControl diagram, ItemMoveInfo[] moves, bool updateSelection = true, object snapInfo = null, bool allowMerge = false,
            TransactionWithContext rootTransaction = null, object restoreSelection = null, bool forceRouting = false, object routingInfo = null) {
            Execute(diagram, transaction => MoveHelper.DoMoveItems(diagram, transaction, moves, updateSelection), TransactionContext.Default, rootTransaction, allowMerge,
                restoreSelection as RestoreSelectionInfo);
        }
    }
}

namespace DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor {
    /// <summary>Shows a property of an object reached from the item (getSource) as a property of the item.</summary>
    public sealed partial class ProxyPropertyDescriptor : PropertyDescriptorWrapper {
        public static PropertyDescriptor Create<T>(PropertyDescriptor property, Func<T, object> getSource) {
            return new ProxyPropertyDescriptor(property, x => getSource((T)x));
        }
        readonly Func<object, object> getSource;
        ProxyPropertyDescriptor(PropertyDescriptor property, Func<object, object> getSource) : base(property) { this.getSource = getSource; }
        public override Type ComponentType { get { return typeof(object); } }
        public override object GetValue(object component) { return base.GetValue(getSource(component)); }
        public override void SetValue(object component, object value) { base.SetValue(getSource(component), value); }
        public override bool CanResetValue(object component) { return base.CanResetValue(getSource(component)); }
        public override void ResetValue(object component) { base.ResetValue(getSource(component)); }
        public override bool ShouldSerializeValue(object component) { return base.ShouldSerializeValue(getSource(component)); }
    }
}
