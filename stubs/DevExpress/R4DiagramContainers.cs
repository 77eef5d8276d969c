// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: containers, the nested item list of an item, and item helpers
// of the design surface), written from 002's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Diagram.Core.Native {
    /// <summary>An item's nested items seen as diagram items: reads and edits go to the item's own list.</summary>
    public sealed class NestedItemList : IList<IDiagramItem>, IList {
        readonly IList<DevExpress.Xpf.Diagram.DiagramItem> items;
        public NestedItemList(IList<DevExpress.Xpf.Diagram.DiagramItem> items) { this.items = items; }
        public IDiagramItem this[int index] { get { return items[index]; } set { items[index] = (DevExpress.Xpf.Diagram.DiagramItem)value; } }
        object IList.this[int index] { get { return items[index]; } set { items[index] = (DevExpress.Xpf.Diagram.DiagramItem)value; } }
        public int Count { get { return items.Count; } }
        public bool IsReadOnly { get { return items.IsReadOnly; } }
        bool IList.IsFixedSize { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        bool ICollection.IsSynchronized { get { return false; } }
        public void Add(IDiagramItem item) { items.Add((DevExpress.Xpf.Diagram.DiagramItem)item); }
        int IList.Add(object value) { Add((IDiagramItem)value); return Count - 1; }
        public void Clear() { items.Clear(); }
        public bool Contains(IDiagramItem item) { return IndexOf(item) >= 0; }
        bool IList.Contains(object value) { return value is IDiagramItem && Contains((IDiagramItem)value); }
        public void CopyTo(IDiagramItem[] array, int arrayIndex) { foreach(var item in items) array[arrayIndex++] = item; }
        void ICollection.CopyTo(Array array, int index) { foreach(var item in items) array.SetValue(item, index++); }
        public IEnumerator<IDiagramItem> GetEnumerator() { return items.Cast<IDiagramItem>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public int IndexOf(IDiagramItem item) { var diagramItem = item as DevExpress.Xpf.Diagram.DiagramItem; return diagramItem == null ? -1 : items.IndexOf(diagramItem); }
        int IList.IndexOf(object value) { return IndexOf(value as IDiagramItem); }
        public void Insert(int index, IDiagramItem item) { items.Insert(index, (DevExpress.Xpf.Diagram.DiagramItem)item); }
        void IList.Insert(int index, object value) { Insert(index, (IDiagramItem)value); }
        public bool Remove(IDiagramItem item) { var diagramItem = item as DevExpress.Xpf.Diagram.DiagramItem; return diagramItem != null && items.Remove(diagramItem); }
        void IList.Remove(object value) { Remove(value as IDiagramItem); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
    }
    public static class DiagramItemTreeExtensions {
        /// <summary>The item and every item under it, outer items first.</summary>
        public static IEnumerable<IDiagramItem> GetSelfAndChildren(this IDiagramItem item) {
            yield return item;
            foreach(var nested in item.NestedItems.ToArray())
                foreach(var child in nested.GetSelfAndChildren()) yield return child;
        }
        /// <summary>The point given relative to the item in diagram coordinates.</summary>
        public static Point GetDiagramPoint(this IDiagramItem item, Point relativePoint) {
            Rect bounds = item.DiagramBounds();
            return new Point(bounds.X + relativePoint.X, bounds.Y + relativePoint.Y);
        }
        /// <summary>The descriptor of the item's property the expression reads.</summary>
        public static PropertyDescriptor GetPropertyDescriptor<T, TProperty>(this T item, Expression<Func<T, TProperty>> property) where T : IDiagramItem {
            var member = (MemberExpression)property.Body;
            return TypeDescriptor.GetProperties(item)[member.Member.Name];
        }
    }
    public static partial class TransactionExtensions {
        /// <summary>A step whose state may merge with the previous step's (merge gives the merged state, or null); the stand-in keeps each step apart.</summary>
        public static void Execute<TIn, TOut>(this DevExpress.Utils.ITransaction transaction, TIn input, Func<TIn, TOut> redo, Func<TOut, TIn> undo, Func<TIn, TIn, TIn> merge) {
            Execute<TIn, TOut>(transaction, input, redo, undo);
        }
        /// <summary>A step keyed by an item's finder (store gives the undo state, restore brings it back).</summary>
        public static void Execute<TOut>(this DevExpress.Utils.ITransaction transaction, DiagramItemFinder input, Func<DiagramItemFinder, TOut> redo, Func<TOut, DiagramItemFinder> undo) {
            Execute<DiagramItemFinder, TOut>(transaction, input, redo, undo);
        }
    }
}

namespace DevExpress.Xpf.Diagram {
    /// <summary>An item that holds items: a snap scope with a container layout.</summary>
    public class DiagramContainerBase : DiagramItem, IDiagramContainerBase {
        public bool IsSnapScope { get; set; }
        public AdjustBoundaryBehavior AdjustBoundsBehavior { get; set; }
        public ContainerLayout Layout { get; set; }
    }
}
