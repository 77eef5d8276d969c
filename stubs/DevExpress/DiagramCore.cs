// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: the design surface), written from 002's calls.
// Only the members that 002's XRDiagram files and ReportDesignerCommands call; plain bodies, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Utils {
    public interface ITransaction {
        void AddAction(Action redo, Action undo);
    }
}

namespace DevExpress.Xpf.Core {
    public sealed partial class Locker {
        int count;
        public bool IsLocked { get { return count > 0; } }
        public void Lock() { count++; }
        public void Unlock() { if(count > 0) count--; }
        public void DoLockedAction(Action action) { Lock(); try { action(); } finally { Unlock(); } }
        public void DoIfNotLocked(Action action) { if(!IsLocked) action(); }
        public static implicit operator bool(Locker locker) { return locker.IsLocked; }
    }
}

namespace DevExpress.Diagram.Core {
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Diagram.Core.InteractiveLayout;

    public interface IDiagramItem {
        IDiagramItem Owner { get; }
        IList<IDiagramItem> NestedItems { get; }
        Point Position { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        double Angle { get; set; }
        bool CanSelect { get; }
        bool CanMove { get; }
        bool CanResize { get; }
        bool CanDelete { get; }
        bool CanCopy { get; }
        DevExpress.Xpf.Diagram.DiagramItemController Controller { get; }
        ISelectionLayer SelectionLayer { get; }
        Sides Anchors { get; }
        bool IsSelected { get; }
    }
    public interface IDiagramContainerBase : IDiagramItem {
        System.Windows.Thickness ActualPadding { get; }
        bool IsSnapScope { get; set; }
        AdjustBoundaryBehavior AdjustBoundsBehavior { get; set; }
        ContainerLayout Layout { get; set; }
    }
    public interface IDiagramControl {
        IDiagramItem RootItem { get; }
        double MinDragDistance { get; }
        IEnumerable<IDiagramItem> SelectedItems { get; }
        IDiagramItem PrimarySelection { get; }
        UndoManager UndoManager { get; }
    }
    public interface IAdorner {
        Rect Bounds { get; set; }
    }
    public interface IDiagramRoot : IDiagramContainerBase {
        DevExpress.Xpf.Diagram.DiagramControl Diagram { get; }
    }
    /// <summary>The font state of the item the root edits (bold, italic, size...).</summary>
    public struct ThicknessInfo {
        public ThicknessInfo(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; private set; }
        public double Top { get; private set; }
        public double Right { get; private set; }
        public double Bottom { get; private set; }
    }
    public enum ResizeMode { None, NoResize, Right, Bottom, Horizontal, VerticalOnly }
    public enum Side { Left, Top, Right, Bottom }
    [Flags]
    public enum Sides { None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = 15 }
    public enum Direction { Left, Up, Right, Down }
    public enum OrientationKind { Horizontal, Vertical }
    public enum CommandScope { Designer, Diagram }
    public enum MouseButtonKind { Left, Middle, Right }
    [Flags]
    public enum AdjustBoundaryBehavior { None = 0, AutoAdjust = 1, DisableOutOfBounds = 2, DenyMove = 4, AllowNegativeSize = 8, Adjust = 16, ExceedsParentSize = 32, ExceedsAllowNegativeSize = 64 }
    public enum ItemUsage { Default, Preview }
    /// <summary>A diagram command: a key object the designer maps to its own delegate commands.</summary>
    public abstract class DiagramCommandBase {
    }
    public class DiagramCommand : DiagramCommandBase {
    }
    public class DiagramCommand<T> : DiagramCommandBase {
    }
    public static class DiagramCommandsBase {
        public static readonly DiagramCommand CancelCommand = new DiagramCommand();
        public static readonly DiagramCommand DeleteCommand = new DiagramCommand();
        public static readonly DiagramCommand CopyCommand = new DiagramCommand();
        public static readonly DiagramCommand PasteCommand = new DiagramCommand();
        public static readonly DiagramCommand CutCommand = new DiagramCommand();
        public static readonly DiagramCommand SelectAllCommand = new DiagramCommand();
        public static readonly DiagramCommand OpenFileCommand = new DiagramCommand();
        public static readonly DiagramCommand NewFileCommand = new DiagramCommand();
        public static readonly DiagramCommand SaveFileCommand = new DiagramCommand();
        public static readonly DiagramCommand SaveFileAsCommand = new DiagramCommand();
        public static readonly DiagramCommand<VerticalAlignment> SetVerticalAlignmentCommand = new DiagramCommand<VerticalAlignment>();
        public static readonly DiagramCommand<TextAlignment> SetHorizontalAlignmentCommand = new DiagramCommand<TextAlignment>();
        public static readonly DiagramCommand IncreaseFontSizeCommand = new DiagramCommand();
        public static readonly DiagramCommand DecreaseFontSizeCommand = new DiagramCommand();
        public static readonly DiagramCommand ToggleFontBoldCommand = new DiagramCommand();
        public static readonly DiagramCommand ToggleFontUnderlineCommand = new DiagramCommand();
        public static readonly DiagramCommand ToggleFontItalicCommand = new DiagramCommand();
        public static readonly DiagramCommand ToggleFontStrikethroughCommand = new DiagramCommand();
        public static readonly DiagramCommand BringToFrontCommand = new DiagramCommand();
        public static readonly DiagramCommand BringForwardCommand = new DiagramCommand();
        public static readonly DiagramCommand SendToBackCommand = new DiagramCommand();
        public static readonly DiagramCommand SendBackwardCommand = new DiagramCommand();
        public static readonly DiagramCommand UndoCommand = new DiagramCommand();
        public static readonly DiagramCommand RedoCommand = new DiagramCommand();
        public static readonly DiagramCommand EditCommand = new DiagramCommand();
        public static readonly DiagramCommand FitToPageCommand = new DiagramCommand();
        public static readonly DiagramCommand<Direction> MoveSelectionCommand = new DiagramCommand<Direction>();
        public static readonly DiagramCommand<Direction> MoveSelectionNoSnapCommand = new DiagramCommand<Direction>();
        public static readonly DiagramCommand SelectNextItemCommand = new DiagramCommand();
        public static readonly DiagramCommand SelectPrevItemCommand = new DiagramCommand();
    }
    public partial class SelectionModel<T> : DevExpress.Utils.CustomTypeDescriptorBase, DevExpress.Diagram.Core.Native.IMultiModel {
        public DevExpress.Diagram.Core.Native.IPropertiesProvider PropertiesProvider { get; set; }
        public SelectionModel(IEnumerable<T> items) { Items = items == null ? new T[0] : items.ToArray(); }
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName) { var handler = PropertyChanged; if(handler != null) handler(this, new PropertyChangedEventArgs(propertyName)); }
        public IEnumerable<T> Items { get; private set; }
        static string PathOf(System.Linq.Expressions.LambdaExpression expression) {
            var names = new List<string>();
            for(var member = expression.Body as System.Linq.Expressions.MemberExpression; member != null; member = member.Expression as System.Linq.Expressions.MemberExpression)
                names.Insert(0, member.Member.Name);
            return string.Join(".", names);
        }
        /// <summary>The items' shared value of the property at the path, or null when they differ or none has it.</summary>
        public object GetPropertyValue(string path) {
            var values = Items.Select(x => DevExpress.Diagram.Core.Native.PathPropertyData.GetPropertyData(x, path)).Where(x => x != null).Select(x => x.PropertyValue).Distinct().ToArray();
            return values.Length == 1 ? values[0] : null;
        }
        public void SetPropertyValue(string path, object value) {
            foreach(var data in Items.Select(x => DevExpress.Diagram.Core.Native.PathPropertyData.GetPropertyData(x, path)).Where(x => x != null))
                data.PropertyValue = value;
        }
        public object GetPropertyValueCore<TComponent, TProperty>(System.Linq.Expressions.Expression<Func<TComponent, TProperty>> property) { return GetPropertyValue(PathOf(property)); }
        public void SetPropertyValueCore<TComponent, TProperty>(System.Linq.Expressions.Expression<Func<TComponent, TProperty>> property, TProperty value) { SetPropertyValue(PathOf(property), value); }
    }
    public class SelectionToolsModel<T> : SelectionModel<T> {
        public SelectionToolsModel(IEnumerable<T> items) : base(items) { }
    }
    public class TransactionWithContext {
        public TransactionWithContext(DevExpress.Utils.ITransaction transaction) : this(transaction, TransactionContext.Default) { }
        public TransactionWithContext(DevExpress.Utils.ITransaction transaction, TransactionContext context) { Transaction = transaction; Context = context; }
        public DevExpress.Utils.ITransaction Transaction { get; private set; }
        public TransactionContext Context { get; private set; }
    }

}

namespace DevExpress.Diagram.Core.Native {
    using DevExpress.Diagram.Core;
    public interface ILayersHost { }
    [Flags]
    public enum TransactionContext { None = 0, Default = 0, BackgroundTransaction = 1 << 0, IsFixed = 1 << 1, Modify = 1 << 2, ChangeProperty = 1 << 3, ContentChange = 1 << 4, Add = 1 << 5, CallerIsExecutor = 1 << 6, ChangeItems = 1 << 7, ChangeSelection = 1 << 8, CollectValues = 1 << 9, CreateHistoryItem = 1 << 10, DataModification = 1 << 11, Delete = 1 << 12, DeleteItem = 1 << 13, DontCareContext = 1 << 14, DropItem = 1 << 15, History = 1 << 16, InteractiveDesigner = 1 << 17, ItemsLayoutChangeUsage = 1 << 18, NotUndoableSelectionRestore = 1 << 19, Other = 1 << 20, Remove = 1 << 21, Resize = 1 << 22, RestorePrimarySelection = 1 << 23, RestoreSelection = 1 << 24, ToolUsage = 1 << 25, Undo = 1 << 26, UpdateSelection = 1 << 27 }
    public struct Rect_Angle {
        public Rect_Angle(Rect rect) : this(rect, 0) { }
        public Rect_Angle(Rect rect, double angle) { Rect = rect; Angle = angle; }
        public Rect Rect { get; private set; }
        public double Angle { get; private set; }
    }
    public interface IItemFinder<out T> {
        T FindItem();
    }
    public class DiagramItemFinder : IItemFinder<IDiagramItem> {
        readonly IDiagramItem item;
        public DiagramItemFinder(IDiagramItem item) { this.item = item; }
        public IDiagramItem FindItem() { return item; }
    }
    /// <summary>Finds an item of type T.</summary>
    public class DiagramItemFinder<T> : DiagramItemFinder, IItemFinder<T> where T : class, IDiagramItem {
        public DiagramItemFinder(T item) : base(item) { }
        T IItemFinder<T>.FindItem() { return (T)FindItem(); }
    }
    public enum ItemInputElementKind { Default, Selection, Margin }
    public sealed class ContainerLayout {
        ContainerLayout(string name) { Name = name; }
        public string Name { get; private set; }
        public static readonly ContainerLayout Vertical = new ContainerLayout("Vertical");
        public static readonly ContainerLayout Columns = new ContainerLayout("Columns");
        public static readonly ContainerLayout HorizontalList = new ContainerLayout("HorizontalList");
        public static readonly ContainerLayout VerticalList = new ContainerLayout("VerticalList");
        public static readonly ContainerLayout NonScaledSize = new ContainerLayout("NonScaledSize");
    }
    public interface ICustomAction {
        void SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent);
        void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent);
    }
    public interface IMultipleItemsActions {
        void ExecuteTransactionAction(TransactionWithContext rootTransaction, Action<DevExpress.Utils.ITransaction> transactionAction);
        void SetPropertyValues<TRoot, T>(TransactionWithContext rootTransaction, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values,
            Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent);
        void ResetPropertyValues<TRoot, T>(TransactionWithContext rootTransaction, IEnumerable<TRoot> components, PropertyDescriptor property,
            Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent);
    }
    public interface IInputElement {
        bool IsPrimaryButton(MouseButtonKind button);
    }
    public static class DefaultInputElement {
        public static bool IsPrimaryButton(MouseButtonKind button) { return button == MouseButtonKind.Left; }
    }
    /// <summary>A property reached by a dotted path ("OptionsPrint.PrintHorzLines") on one component or on every selected one.</summary>
    sealed class PathPropertyData {
        readonly Tuple<object, PropertyDescriptor>[] targets;
        PathPropertyData(IEnumerable<Tuple<object, PropertyDescriptor>> targets) { this.targets = targets.ToArray(); }
        /// <summary>The targets' shared value; null when they differ.</summary>
        public object PropertyValue {
            get {
                var values = targets.Select(x => x.Item2.GetValue(x.Item1)).Distinct().ToArray();
                return values.Length == 1 ? values[0] : null;
            }
            set { foreach(var target in targets) target.Item2.SetValue(target.Item1, value); }
        }
        static Tuple<object, PropertyDescriptor> Resolve(object component, string path) {
            object owner = component;
            PropertyDescriptor property = null;
            foreach(string name in path.Split('.')) {
                if(property != null) owner = property.GetValue(owner);
                if(owner == null) return null;
                property = TypeDescriptor.GetProperties(owner)[name];
                if(property == null) return null;
            }
            return Tuple.Create(owner, property);
        }
        public static PathPropertyData GetPropertyData(object component, string path) {
            var target = Resolve(component, path);
            return target == null ? null : new PathPropertyData(new[] { target });
        }
    }
    public partial class DiagramItemInputElement : IInputElement {
        public DiagramItemInputElement(IDiagramItem item, ItemInputElementKind kind) { Item = item; Kind = kind; }
        public DiagramItemInputElement(Func<IDiagramItem> getItem, ItemInputElementKind kind) : this(getItem(), kind) { }
        protected virtual InputState CreatePointerToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs) { return null; }
        internal virtual IDiagramItem GetActualItem(Point diagramPoint) { return Item; }
        /// <summary>What a press at the point hits (the item itself here).</summary>
        protected Action<object> GetHitInfo(Point point) { return _ => { }; }
        /// <summary>The pointer tool's cursor over the item: the move cursor for an item that moves.</summary>
        protected Func<DiagramCursors, System.Windows.Input.Cursor> GetPointerToolCursor(IDiagramControl diagram, Point point, IMouseArgs mouseArgs) { return x => Item.CanMove ? x.SizeAll : x.Arrow; }
        public IDiagramItem Item { get; private set; }
        public ItemInputElementKind Kind { get; private set; }
        public bool IsPrimaryButton(MouseButtonKind button) { return DefaultInputElement.IsPrimaryButton(button); }
    }
    public partial class PropertyDescriptorWrapper : PropertyDescriptor {
        public PropertyDescriptorWrapper(PropertyDescriptor baseDescriptor) : this(baseDescriptor, null) { }
        public PropertyDescriptorWrapper(PropertyDescriptor baseDescriptor, Attribute[] attributes) : base(baseDescriptor, attributes) { BaseDescriptor = baseDescriptor; }
        /// <summary>Takes its attributes from the property attributesPropertyName of attributesComponentType (when it has the given type), then the given attributes.</summary>
        public PropertyDescriptorWrapper(PropertyDescriptor baseDescriptor, Attribute[] attributes, Type attributesComponentType, string attributesPropertyName, Type attributesPropertyType)
            : this(baseDescriptor, SourceAttributes(attributesComponentType, attributesPropertyName, attributesPropertyType).Concat(attributes ?? new Attribute[0]).ToArray()) { }
        static IEnumerable<Attribute> SourceAttributes(Type componentType, string propertyName, Type propertyType) {
            var source = componentType == null || propertyName == null ? null : TypeDescriptor.GetProperties(componentType)[propertyName];
            return source == null || (propertyType != null && source.PropertyType != propertyType) ? Enumerable.Empty<Attribute>() : source.Attributes.Cast<Attribute>();
        }
        public PropertyDescriptorWrapper(PropertyDescriptor baseDescriptor, bool keepBaseAttributes) : base(baseDescriptor, keepBaseAttributes ? null : new Attribute[0]) { BaseDescriptor = baseDescriptor; }
        public PropertyDescriptor BaseDescriptor { get; private set; }
        public override Type ComponentType { get { return BaseDescriptor.ComponentType; } }
        public override bool IsReadOnly { get { return BaseDescriptor.IsReadOnly; } }
        public override Type PropertyType { get { return BaseDescriptor.PropertyType; } }
        public override bool CanResetValue(object component) { return BaseDescriptor.CanResetValue(component); }
        public override object GetValue(object component) { return BaseDescriptor.GetValue(component); }
        public override void ResetValue(object component) { BaseDescriptor.ResetValue(component); }
        public override void SetValue(object component, object value) { BaseDescriptor.SetValue(component, value); }
        public override bool ShouldSerializeValue(object component) { return BaseDescriptor.ShouldSerializeValue(component); }
    }
    public class CommandViewModel { }
    public interface ICollectionWithStorage {
        bool AllowNotifications { get; set; }
        void Reset();
    }
    public interface ISelectionLayerHandler {
        IEnumerable<IDiagramItem> GetSelectedItems(IDiagramControl diagram);
    }
    public interface ISelectionLayer {
        ISelectionLayerHandler CreateSelectionHandler(IDiagramControl diagram);
    }
    public partial interface ICollectionEditorController { }
    public enum ItemChangedKind { BoundsInvalidated, ReportExplorerObjectSelected, ReportExplorerObjectDeselected }
    /// <summary>A list shown in another order: Map gives, for each shown position, the index in the underlying list.</summary>
    public interface IMappedList {
        IList<int> Map { get; set; }
    }
    public interface IMappedContainer {
        ICollectionWithStorage Collection { get; }
        IMappedList MappedList { get; }
    }
    public interface IPropertiesProvider {
        PropertyDescriptorCollection Properties { get; }
    }
    public interface IRaisePropertyChangedMultiModel : IMultiModel {
        void RaisePropertyChanged(string propertyName);
    }
    public sealed class Option<T> {
        Option() { }
        public Option(T value) { Value = value; HasValue = true; }
        /// <summary>No value.</summary>
        public static Option<T> Empty { get { return new Option<T>(); } }
        public T Value { get; private set; }
        public bool HasValue { get; private set; }
    }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class StoreAsCloneableAttribute : Attribute { }
    /// <summary>Names an item by the path of indices from a root down to it; equal paths name the same place.</summary>
    public sealed class DiagramItemFinderPath : IEquatable<DiagramItemFinderPath> {
        readonly int[] path;
        DiagramItemFinderPath(int[] path) { this.path = path; }
        /// <summary>The path up to the first owner that getRootIndex gives an index for (the root), then the item's index in each owner.</summary>
        public static DiagramItemFinderPath Create(IDiagramItem item, Func<IDiagramItem, int?> getRootIndex) {
            var indices = new List<int>();
            for(IDiagramItem current = item; current != null; current = current.Owner) {
                int? rootIndex = getRootIndex(current);
                if(rootIndex.HasValue) { indices.Insert(0, rootIndex.Value); break; }
                indices.Insert(0, current.Owner == null ? -1 : current.Owner.NestedItems.ToList().IndexOf(current));
            }
            return new DiagramItemFinderPath(indices.ToArray());
        }
        public bool Equals(DiagramItemFinderPath other) { return other != null && path.SequenceEqual(other.path); }
        public override bool Equals(object obj) { return Equals(obj as DiagramItemFinderPath); }
        public override int GetHashCode() { return path.Aggregate(17, (hash, index) => hash * 31 + index); }
    }
}

namespace DevExpress.Diagram.Core.InteractiveLayout {
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    public interface IMeasuredDiagram { }
    public interface IDesiredDiagram { }
    public interface IMeasureInfo { }
    public interface IActualPaddingInfo {
        bool HasChanges { get; }
        void Apply(DevExpress.Utils.ITransaction transaction);
    }
    public interface IAdjustment {
        AdjustmentData Apply(DevExpress.Utils.ITransaction transaction, Func<IDiagramItem, bool> isInvalidated, bool forceRouting);
    }
    public class AdjustmentData {
        public AdjustmentData() : this(false, new IDiagramItem[0]) { }
        public AdjustmentData(bool isInvalid, IDiagramItem[] invalidatedItems) { IsInvalid = isInvalid; InvalidatedItems = invalidatedItems; }
        public AdjustmentData(bool isInvalid, IEnumerable<IDiagramItem> invalidatedItems) : this(isInvalid, invalidatedItems.ToArray()) { }
        public bool IsInvalid { get; private set; }
        public IDiagramItem[] InvalidatedItems { get; private set; }
    }
    public struct RectArea {
        /// <summary>No bound at all (the stand-in's areas set no limits).</summary>
        public static RectArea Infinite { get { return new RectArea(); } }
    }
    public class ItemBoundsInfo {
        public ItemBoundsInfo(IDiagramItem item, Rect_Angle bounds) { Item = item; Bounds = bounds; }
        public IDiagramItem Item { get; private set; }
        public Rect_Angle Bounds { get; private set; }
        public Rect_Angle DiagramBounds { get { return Bounds; } }
    }
    /// <summary>The bounds an item gets in a layout pass.</summary>
    public class ItemMoveData {
        public ItemMoveData(IDiagramItem item, Rect_Angle diagramBounds) { Item = item; DiagramBounds = diagramBounds; }
        public IDiagramItem Item { get; private set; }
        public Rect_Angle DiagramBounds { get; private set; }
    }
    public interface ILayoutBehavior<in T> {
        void UpdateLayout(T item);
        void ArrangeNestedItems(T item, IMeasuredDiagram measuredDiagram);
        ItemBoundsInfo MeasureBounds(T item, IDesiredDiagram desiredDiagram);
        IMeasureInfo MeasureInfo(T item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram);
        RectArea GetMaxChildBounds(T item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram);
        Size? GetMinResizingSize(T item, Sides sides, IMeasuredDiagram measuredDiagram);
    }
    /// <summary>An item with the layout behavior that arranges it.</summary>
    public sealed class LayoutTraits {
        readonly Func<Sides, IMeasuredDiagram, Size?> getMinResizingSize;
        readonly Action updateLayout;
        LayoutTraits(object item, object behavior, Func<Sides, IMeasuredDiagram, Size?> getMinResizingSize, Action updateLayout) {
            Item = item; Behavior = behavior; this.getMinResizingSize = getMinResizingSize; this.updateLayout = updateLayout;
        }
        /// <summary>Has the behavior lay the item out again.</summary>
        public void UpdateLayout() { updateLayout(); }
        public object Item { get; private set; }
        public object Behavior { get; private set; }
        public static LayoutTraits Create<T>(T item, ILayoutBehavior<T> behavior) {
            return new LayoutTraits(item, behavior, (sides, diagram) => behavior.GetMinResizingSize(item, sides, diagram), () => behavior.UpdateLayout(item));
        }
        /// <summary>The layout of an item no behavior arranges: it may shrink to nothing.</summary>
        public static LayoutTraits Empty(object item) { return new LayoutTraits(item, null, (sides, diagram) => new Size(), () => { }); }
        public Size? GetMinResizingSize(Sides sides, IMeasuredDiagram diagram) { return getMinResizingSize(sides, diagram); }
    }
}

namespace DevExpress.Xpf.Core {
    // The members the report surface's root item (XRDiagramRoot) implements besides the children.
    public partial interface ILogicalOwner {
        bool IsLoaded { get; }
        event RoutedEventHandler Loaded;
        double ActualWidth { get; }
        double ActualHeight { get; }
    }
}

namespace DevExpress.Diagram.Core.Native {
    /// <summary>A selection seen as one object: its merged properties.</summary>
    public interface IMultiModel {
        IPropertiesProvider PropertiesProvider { get; }
    }
}
