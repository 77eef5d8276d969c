// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: item actions inside transactions, inserting items at a target,
// selection models and geometry helpers of the design surface), written from 002's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Diagram.Core.Native {
    public enum ItemsActionSource { Command, Keyboard, Clipboard, Mouse, DragDrop }
    /// <summary>Where a gesture started (From) and where it is now (To).</summary>
    public struct OffSetData {
        public OffSetData(Point from, Point to) : this() { From = from; To = to; }
        public Point From { get; private set; }
        public Point To { get; private set; }
    }
    /// <summary>An item to put into an owner at a place.</summary>
    public sealed class ItemInsertInfo {
        public ItemInsertInfo(IDiagramItem item, IDiagramItem newParent, Point position) { Item = item; NewParent = newParent; Position = position; }
        public IDiagramItem Item { get; private set; }
        public IDiagramItem NewParent { get; private set; }
        /// <summary>The item's position in its new owner.</summary>
        public Point Position { get; private set; }
    }
    public sealed class ItemAddInfo {
        public ItemAddInfo(IDiagramItem item, IDiagramItem owner, int index) { Item = item; Owner = owner; Index = index; }
        public IDiagramItem Item { get; private set; }
        public IDiagramItem Owner { get; private set; }
        public int Index { get; private set; }
    }
    public static class DiagramInsertExtensions {
        /// <summary>The first of the targets that accepts all the items, with the place of each item in it (centred on the offset's end, or where getPosition puts it); null when none accepts them.</summary>
        public static IList<ItemInsertInfo> FindInsertTarget(this IDiagramControl diagram, IEnumerable<IDiagramItem> targets, IEnumerable<IDiagramItem> items, IEnumerable<IDiagramItem> sourceItems,
            object context, Func<IDiagramItem, OffSetData> getOffset, ItemsActionSource source, bool allowCopy, Func<IDiagramControl, OffSetData, IDiagramItem, IDiagramItem, Point> getPosition = null) {
            var list = items.ToArray();
            var target = targets.FirstOrDefault(t => t != null && list.All(x => t.Controller.CanAddItem(x)));
            if(target == null) return null;
            OffSetData offset = getOffset(target);
            Rect targetBounds = target.DiagramBounds();
            return list.Select(item => new ItemInsertInfo(item, target, getPosition != null ? getPosition(diagram, offset, item, target)
                : new Point(offset.To.X - targetBounds.X - item.Width / 2, offset.To.Y - targetBounds.Y - item.Height / 2))).ToList();
        }
        public static IEnumerable<IDiagramItem> Yield(this IDiagramItem item) { yield return item; }
        public static TResult With<TResult>(this IDiagramItem item, Func<IDiagramItem, TResult> evaluator) where TResult : class { return item == null ? null : evaluator(item); }
    }
    public static class DiagramControlActions {
        /// <summary>Adds the items at their places as one undoable step and selects them; nothing when there is no target.</summary>
        public static void MaybeAdd(IList<ItemInsertInfo> inserts, IDiagramControl diagram) {
            if(inserts == null || inserts.Count == 0) return;
            diagram.UndoManager.Execute(transaction => {
                foreach(var insert in inserts) {
                    insert.Item.SetBounds(new Rect(insert.Position, new Size(insert.Item.Width, insert.Item.Height)));
                    AddRemoveDiagramItemActions.AddItem(transaction, insert.Item, insert.NewParent);
                }
            });
            var control = diagram as DevExpress.Xpf.Diagram.DiagramControl;
            if(control != null) control.SelectItems(inserts.Select(x => x.Item));
        }
    }
    public static partial class AddRemoveDiagramItemActions {
        public static void AddItems(ITransaction transaction, IDiagramControl diagram, IEnumerable<ItemAddInfo> items) {
            foreach(var info in items) AddItem(transaction, info.Item, info.Owner, info.Index);
        }
        public static void RemoveItems(ITransaction transaction, IDiagramControl diagram, IEnumerable<IDiagramItem> items) {
            foreach(var item in items.ToArray()) RemoveItem(transaction, item);
        }
    }
    public static class TransactionItemExtensions {
        public static void AddItem(this ITransaction transaction, IDiagramItem item, IDiagramItem owner, int? index = null) { AddRemoveDiagramItemActions.AddItem(transaction, item, owner, index); }
        public static void RemoveItem(this ITransaction transaction, IDiagramItem item) { AddRemoveDiagramItemActions.RemoveItem(transaction, item); }
        public static void SetItemProperty(this ITransaction transaction, IDiagramItem item, object value, PropertyDescriptor property) { DiagramPropertyActions.SetItemProperty(transaction, item, value, property); }
        public static void SetProperty<T>(this ITransaction transaction, object value, T component, PropertyDescriptor property, Func<T, IItemFinder<T>> getFinder) { PropertyActions.SetProperty(transaction, value, component, property, getFinder); }
        /// <summary>Runs a nested step inside the transaction (its undo steps join the transaction's).</summary>
        public static void Execute(this ITransaction transaction, Action<ITransaction> action, bool allowMerge) { action(transaction); }
    }
    /// <summary>The properties of a selection: those of its first item, as the given function picks them.</summary>
    public sealed class SelectionPropertiesProvider : IPropertiesProvider {
        readonly Func<PropertyDescriptorCollection> getProperties;
        PropertyDescriptorCollection properties;
        public SelectionPropertiesProvider(Func<PropertyDescriptorCollection> getProperties) { this.getProperties = getProperties; }
        public PropertyDescriptorCollection Properties { get { return properties ?? (properties = getProperties()); } }
        public void UpdateProperties() { properties = null; }
    }
    public static class PropertiesProviderExtensions {
        public static void UpdateProperties(this IPropertiesProvider provider) { var selection = provider as SelectionPropertiesProvider; if(selection != null) selection.UpdateProperties(); }
    }
    public static partial class MathHelper {
        /// <summary>The rectangle with its top left moved by topLeft and its bottom right by bottomRight.</summary>
        public static Rect InflateRect(Rect rect, Point topLeft, Point bottomRight) {
            return new Rect(new Point(rect.Left + topLeft.X, rect.Top + topLeft.Y), new Point(rect.Right + bottomRight.X, rect.Bottom + bottomRight.Y));
        }
        /// <summary>The sides of the rotated bounds that differ (beyond rounding) from the base ones.</summary>
        public static Sides RemoveBiasAndGetChangedSides(Rect_Angle bounds, Rect_Angle baseBounds) {
            const double epsilon = 0.01;
            Sides sides = Sides.None;
            if(Math.Abs(bounds.Rect.Left - baseBounds.Rect.Left) > epsilon) sides |= Sides.Left;
            if(Math.Abs(bounds.Rect.Top - baseBounds.Rect.Top) > epsilon) sides |= Sides.Top;
            if(Math.Abs(bounds.Rect.Right - baseBounds.Rect.Right) > epsilon) sides |= Sides.Right;
            if(Math.Abs(bounds.Rect.Bottom - baseBounds.Rect.Bottom) > epsilon) sides |= Sides.Bottom;
            return sides;
        }
        /// <summary>The angle (degrees) of the line from the centre to the point.</summary>
        public static double GetAngle(Point point, Point center) { return Math.Atan2(point.Y - center.Y, point.X - center.X) * 180 / Math.PI; }
    }
    public partial class PropertyDescriptorWrapper {
        /// <summary>The object the wrapped property is read on (the component itself here).</summary>
        public virtual object GetRealComponent(object component) { return component; }
        /// <summary>The attributes of the property as the component type declares them.</summary>
        public static IEnumerable<Attribute> GetPropertyAttributes(PropertyDescriptor property, Type componentType) {
            var declared = componentType == null ? null : TypeDescriptor.GetProperties(componentType)[property.Name];
            return (declared ?? property).Attributes.Cast<Attribute>();
        }
    }
}

namespace DevExpress.Diagram.Core {
    public partial class SelectionModel<T> {
        /// <summary>The selection's properties: those its properties provider gives, else those of T.</summary>
        public override PropertyDescriptorCollection GetProperties() { return PropertiesProvider != null ? PropertiesProvider.Properties : TypeDescriptor.GetProperties(typeof(T)); }
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return GetProperties(); }
        /// <summary>The selection's property of that name.</summary>
        public object this[string propertyName] { get { return GetPropertyValue(propertyName); } }
        /// <summary>Tells the listeners that every property may have changed.</summary>
        public void RaisePropertyChanged() { RaisePropertyChanged(string.Empty); }
        public TProperty GetPropertyValueEx<TComponent, TItem, TProperty>(Expression<Func<TComponent, TProperty>> property) { return (TProperty)(GetPropertyValueCore<TComponent, TProperty>(property) ?? default(TProperty)); }
        public TProperty GetPropertyValueEx<TComponent, TProperty>(Expression<Func<TComponent, TProperty>> property) { return (TProperty)(GetPropertyValueCore<TComponent, TProperty>(property) ?? default(TProperty)); }
        public object GetPropertyValueCore<TProperty>(Expression<Func<T, TProperty>> property) { return GetPropertyValueCore<T, TProperty>(property); }
        public void SetPropertyValueCore<TProperty>(Expression<Func<T, TProperty>> property, TProperty value) { SetPropertyValueCore<T, TProperty>(property, value); }
        public void SetPropertyValue<TProperty>(Expression<Func<T, TProperty>> property, TProperty value) { SetPropertyValueCore<T, TProperty>(property, value); }
        /// <summary>The items' shared value; false when they differ.</summary>
        public bool TryGetPropertyValue<TProperty>(Expression<Func<T, TProperty>> property, out TProperty value) {
            object result = GetPropertyValueCore<T, TProperty>(property);
            value = result is TProperty ? (TProperty)result : default(TProperty);
            return result is TProperty;
        }
    }
}

namespace DevExpress.Xpf.Diagram {
    public partial class DiagramController {
        /// <summary>A selection model of the given type over the items, whose properties the function picks from the first item's controller.</summary>
        public IMultiModel CreateMultiModel(Type modelType, Type toolsModelType, bool isTools, IEnumerable<IDiagramItem> items, Func<DiagramItemController, IEnumerable<PropertyDescriptor>> getProperties) {
            var list = items.ToArray();
            var model = (IMultiModel)Activator.CreateInstance((isTools ? toolsModelType : modelType).MakeGenericType(typeof(IDiagramItem)), new object[] { list });
            var first = list.FirstOrDefault();
            model.GetType().GetProperty("PropertiesProvider").SetValue(model, new SelectionPropertiesProvider(() =>
                new PropertyDescriptorCollection(first == null ? new PropertyDescriptor[0] : getProperties(first.Controller).ToArray())));
            return model;
        }
    }
    public partial class DiagramItemController {
        public IEnumerable<PropertyDescriptor> EditableProperties { get { return GetEditablePropertiesCore(); } }
        public IEnumerable<PropertyDescriptor> ToolProperties { get { return GetToolProperties(); } }
    }
    public partial class DiagramControl {
        /// <summary>The point of the control in surface (document) coordinates: undone zoom.</summary>
        public Point PointToDocument(Point point) { return new Point(point.X / ZoomFactor, point.Y / ZoomFactor); }
        /// <summary>The items under the point, innermost first.</summary>
        public IEnumerable<IDiagramItem> FindItemsAtPoint(Point point) {
            return ((IDiagramControl)this).Items().Where(x => x.DiagramBounds().Contains(point)).Reverse().ToArray();
        }
        /// <summary>The innermost item under the point that accepts the items; null when none does.</summary>
        public IDiagramItem FindInsertTargetAtPoint(OffSetData offset, IEnumerable<IDiagramItem> items, IEnumerable<IDiagramItem> sourceItems, object context = null) {
            var list = items.ToArray();
            return FindItemsAtPoint(offset.To).Concat(RootItem == null ? new IDiagramItem[0] : new IDiagramItem[] { RootItem })
                .FirstOrDefault(t => !list.Contains(t) && list.All(x => t.Controller.CanAddItem(x)));
        }
        /// <summary>Shows the dragged item (a preview) at the given bounds.</summary>
        public void DrawItemAtPoint(IDiagramItem item, Point point, Rect bounds) { item.SetBounds(bounds); }
    }
}
