// Stand-in for DevExpress (Diagram.Core: finders, custom property actions, undoable list edits and the stacking layout
// helper of the design surface), written from 002's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Utils;

namespace DevExpress.Diagram.Core.Native {
    /// <summary>Finds a fixed object (one that is not a diagram item and is found as it is).</summary>
    public sealed class FakeFinder<T> : IItemFinder<T> {
        readonly T item;
        public FakeFinder(T item) { this.item = item; }
        public T FindItem() { return item; }
    }
    /// <summary>Finds an object reached from the object another finder finds.</summary>
    public sealed class CompositeFinder<TRoot, T> : IItemFinder<T> {
        readonly IItemFinder<TRoot> rootFinder;
        readonly Func<TRoot, T> getItem;
        public CompositeFinder(IItemFinder<TRoot> rootFinder, Func<TRoot, T> getItem) { this.rootFinder = rootFinder; this.getItem = getItem; }
        public T FindItem() { return getItem(rootFinder.FindItem()); }
    }
    /// <summary>A finder with the state an undo step keeps.</summary>
    public sealed class AD<TFinder, TState> {
        public AD(TFinder finder, TState state) { Finder = finder; State = state; }
        public TFinder Finder { get; private set; }
        public TState State { get; private set; }
    }
    /// <summary>Inserts into and removes from a list the finder finds, undoably.</summary>
    public class AddRemoveActions : IAddRemoveActions {
        public void RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index) {
            var list = owner.FindItem();
            T item = list[index];
            list.RemoveAt(index);
            transaction.AddAction(() => owner.FindItem().RemoveAt(index), () => owner.FindItem().Insert(index, item));
        }
        public void InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index) {
            owner.FindItem().Insert(index, item);
            transaction.AddAction(() => owner.FindItem().Insert(index, item), () => owner.FindItem().RemoveAt(index));
        }
    }
    /// <summary>Marks a property whose changes the given ICustomAction type makes.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false)]
    public class CustomActionAttribute : Attribute {
        public CustomActionAttribute(Type actionType) { ActionType = actionType; }
        public Type ActionType { get; private set; }
        ICustomAction CreateAction() { return (ICustomAction)Activator.CreateInstance(ActionType, true); }
        public void SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            CreateAction().SetPropertyValues(diagram, rootTransaction, allowMerge, components, property, values, getFinder, getComponent);
        }
        public void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            CreateAction().ResetPropertyValues(diagram, rootTransaction, allowMerge, components, property, getFinder, getComponent);
        }
    }
    /// <summary>Names the property a wrapping descriptor stands for.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OriginalPropertyAttribute : Attribute {
        public OriginalPropertyAttribute(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; private set; }
    }
    /// <summary>The properties of a collection property of the main component (the item the collection belongs to).</summary>
    public partial class PropertiesProvider<TRoot, TCollection> : IPropertiesProvider {
        public PropertiesProvider(TRoot mainComponent, PropertyDescriptorCollection properties) { MainComponent = mainComponent; Properties = properties; }
        public TRoot MainComponent { get; private set; }
        public PropertyDescriptorCollection Properties { get; private set; }
    }
    public partial class PropertyDescriptorWrapper {
        /// <summary>The wrapped descriptor.</summary>
        protected PropertyDescriptor baseDescriptor { get { return BaseDescriptor; } }
    }
    /// <summary>An item and the height it takes in a stack.</summary>
    public sealed class Item_Height {
        public Item_Height(IDiagramItem item, double height) { Item = item; Height = height; }
        public IDiagramItem Item { get; private set; }
        public double Height { get; private set; }
    }
    public sealed class Item_Bounds {
        public Item_Bounds(IDiagramItem item, Rect bounds) { Item = item; Bounds = bounds; }
        public IDiagramItem Item { get; private set; }
        public Rect Bounds { get; private set; }
    }
    public static class StackLayoutBehaviorHelper {
        /// <summary>Stacks the items from the location down, each as wide as given and as high as its height.</summary>
        public static IEnumerable<Item_Bounds> ConvertToBounds(IEnumerable<Item_Height> items, IDiagramItem container, double width, Point location, IMeasuredDiagram measuredDiagram) {
            double top = location.Y;
            var result = new List<Item_Bounds>();
            foreach(var item in items) {
                result.Add(new Item_Bounds(item.Item, new Rect(location.X, top, Math.Max(0, width), Math.Max(0, item.Height))));
                top += Math.Max(0, item.Height);
            }
            return result;
        }
    }
    public static partial class ItemLayoutBehaviorHelper {
        public static void WriteMoveData(ItemBoundsInfo info, object adjustment, IMeasuredDiagram measuredDiagram, object routingInfo) { WriteMoveData(info, adjustment, measuredDiagram); }
    }
}
