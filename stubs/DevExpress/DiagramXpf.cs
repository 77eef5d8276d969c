// Stand-in for DevExpress (Xpf.Diagram: the WPF diagram control, items, tools and adorners), written from 002's calls.
// A compile stand-in: the items keep their bounds and children; drawing, input and hit testing are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;

namespace DevExpress.Diagram.Core {
    public interface IMouseArgs {
        Point Position { get; }
        System.Windows.Input.ModifierKeys Modifiers { get; }
    }
    public interface IMouseButtonArgs : IMouseArgs {
        MouseButtonKind ChangedButton { get; }
    }
    /// <summary>The cursors a surface shows.</summary>
    public sealed class DiagramCursors {
        public static readonly DiagramCursors Default = new DiagramCursors();
        public System.Windows.Input.Cursor Arrow { get { return System.Windows.Input.Cursors.Arrow; } }
        public System.Windows.Input.Cursor HandDragPreview { get { return System.Windows.Input.Cursors.Hand; } }
        public System.Windows.Input.Cursor SizeAll { get { return System.Windows.Input.Cursors.SizeAll; } }
    }
    /// <summary>The cursor of a gesture: where it started, what it hit there and which cursor it shows.</summary>
    public sealed class DiagramCursor {
        public DiagramCursor() : this(new Point(), _ => { }, x => x.Arrow) { }
        public DiagramCursor(Point position, Action<object> hitInfo, Func<DiagramCursors, System.Windows.Input.Cursor> getCursor) { Position = position; HitInfo = hitInfo; GetCursor = getCursor; }
        public Point Position { get; private set; }
        public Action<object> HitInfo { get; private set; }
        public Func<DiagramCursors, System.Windows.Input.Cursor> GetCursor { get; private set; }
    }
    public sealed class InputResult {
        public InputResult(InputState state) : this(state, null) { }
        public InputResult(InputState state, Action action) { State = state; Action = action; }
        /// <summary>What to run once the input is handled (a native drag), or null.</summary>
        public Action Action { get; private set; }
        /// <summary>The state the input goes on in.</summary>
        public InputState State { get; private set; }
    }
    /// <summary>The state of a diagram no mouse gesture is under way in.</summary>
    public sealed class IdleInputState : InputState { }
    public static class InputStateExtensions {
        public static InputResult AsHandled(this InputState state) { return new InputResult(state); }
        public static InputResult AsHandled(this InputState state, Action action) { return new InputResult(state, action); }
    }
    public abstract class InputState {
        protected virtual InputResult MouseMove(IMouseArgs mouseArgs) { return null; }
        protected virtual InputState MouseUp(IMouseButtonArgs mouseArgs) { return this; }
    }
    public delegate void MouseUpHandler(IDiagramControl diagram, IMouseButtonArgs mouseArgs);
    public delegate Action StartNativeDragHandler(IDiagramControl diagram, IMouseArgs mouseArgs, Point startPosition, MouseButtonKind button);
    public delegate InputState StartDragHandler(IDiagramControl diagram, IMouseArgs mouseArgs, Point startPosition, MouseButtonKind button);
    public abstract class MouseActiveInputState : InputState {
        protected readonly IDiagramControl diagram;
        protected readonly MouseButtonKind button;
        protected MouseActiveInputState(IDiagramControl diagram, DiagramCursor cursor, MouseButtonKind changedButton) {
            Diagram = diagram; Cursor = cursor; ChangedButton = changedButton;
            this.diagram = diagram; button = changedButton;
        }
        /// <summary>Leaves this state: the diagram goes back to its idle state.</summary>
        protected InputState Escape(IMouseArgs mouseArgs) { return new IdleInputState(); }
        protected IDiagramControl Diagram { get; private set; }
        protected DiagramCursor Cursor { get; private set; }
        protected MouseButtonKind ChangedButton { get; private set; }
    }
    public abstract class DiagramTool {
        public virtual string ToolName { get { return GetType().Name; } }
        public virtual void DefaultAction(IDiagramControl diagram) { }
    }
    public class PointerTool : DiagramTool { }
    public abstract class ItemTool : DiagramTool {
        protected abstract IDiagramItem CreateItemCore(IDiagramControl diagram, ItemUsage itemUsageKind);
        protected virtual Size? DefaultItemSize { get { return null; } }
        public DevExpress.Xpf.Diagram.DiagramItem CreateItem(IDiagramControl diagram, bool preview) {
            return (DevExpress.Xpf.Diagram.DiagramItem)CreateItemCore(diagram, preview ? ItemUsage.Preview : ItemUsage.Default);
        }
    }
}

namespace DevExpress.Mvvm.UI.Native {
    public class Control<T> : System.Windows.Controls.Control where T : System.Windows.Controls.Control {
        static Control() { DefaultStyleKeyProperty.OverrideMetadata(typeof(T), new System.Windows.FrameworkPropertyMetadata(typeof(T))); }
    }
}
namespace DevExpress.Xpf.Diagram {
    public class ChangeEventArgs : EventArgs {
        public ChangeEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }
    /// <summary>The nested items of an item; an added item gets the item as its owner.</summary>
    public class DiagramItemCollection : ObservableCollection<DiagramItem> {
        /// <summary>The panel the items are shown in.</summary>
        public Panel Host { get; private set; }
        public void SetHost(Panel host) { Host = host; }
        readonly DiagramItem owner;
        public DiagramItemCollection() { }
        public DiagramItemCollection(DiagramItem owner) { this.owner = owner; }
        protected override void InsertItem(int index, DiagramItem item) { base.InsertItem(index, item); if(owner != null) item.Owner = owner; }
        protected override void SetItem(int index, DiagramItem item) { this[index].Owner = null; base.SetItem(index, item); if(owner != null) item.Owner = owner; }
        protected override void RemoveItem(int index) { var item = this[index]; base.RemoveItem(index); if(item.Owner == owner) item.Owner = null; }
        protected override void ClearItems() { foreach(var item in this.Where(x => x.Owner == owner)) item.Owner = null; base.ClearItems(); }
    }
    /// <summary>A diagram element: a WPF control with a position, a size, an angle and nested items.</summary>
    public partial class DiagramItem : System.Windows.Controls.Control, IDiagramItem {
        DiagramItemController controller;
        public static readonly DependencyProperty TextDecorationsProperty = DependencyProperty.Register("TextDecorations", typeof(TextDecorationCollection), typeof(DiagramItem));
        public TextDecorationCollection TextDecorations {
            get { return (TextDecorationCollection)GetValue(TextDecorationsProperty); }
            set { SetValue(TextDecorationsProperty, value); }
        }
        public DiagramControl GetDiagram() { return DiagramItemExtensions.GetDiagram(this); }
        public Sides Anchors { get; set; }
        public Thickness ActualPadding { get { return Padding; } }
        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(DiagramItem), new PropertyMetadata(TextAlignment.Left));
        public TextAlignment TextAlignment { get { return (TextAlignment)GetValue(TextAlignmentProperty); } set { SetValue(TextAlignmentProperty, value); } }
        public static readonly DependencyProperty SelectionLayerProperty = DependencyProperty.Register("SelectionLayer", typeof(ISelectionLayer), typeof(DiagramItem), new PropertyMetadata(null));
        public ISelectionLayer SelectionLayer { get { return (ISelectionLayer)GetValue(SelectionLayerProperty); } set { SetValue(SelectionLayerProperty, value); } }
        public static readonly DependencyProperty CanRotateProperty = DependencyProperty.Register("CanRotate", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public bool CanRotate { get { return (bool)GetValue(CanRotateProperty); } set { SetValue(CanRotateProperty, value); } }
        protected DiagramItemCollection CreateDiagramItemCollection() { return new DiagramItemCollection(this); }
        public DiagramItem() {
            Items = new DiagramItemCollection(this);
        }
        public DiagramItemCollection Items { get; private set; }
        Point position;
        public Point Position {
            get { return position; }
            set { Point old = position; position = value; var handler = LocationChanged; if(old != value && handler != null) handler(this, new ChangeEventArgs(old, value)); }
        }
        /// <summary>Raised when the item's position changes.</summary>
        public event EventHandler<ChangeEventArgs> LocationChanged;
        public new double Width { get; set; }
        public new double Height { get; set; }
        public double Angle { get; set; }
        public static readonly DependencyProperty CanSelectProperty = DependencyProperty.Register("CanSelect", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public bool CanSelect { get { return (bool)GetValue(CanSelectProperty); } set { SetValue(CanSelectProperty, value); } }
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(DiagramItem), new PropertyMetadata(false));
        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }
        /// <summary>The item's share of its row or column when a list layout divides the space.</summary>
        public static readonly DependencyProperty WeightProperty = DependencyProperty.Register("Weight", typeof(double), typeof(DiagramItem), new PropertyMetadata(1d));
        public double Weight { get { return (double)GetValue(WeightProperty); } set { SetValue(WeightProperty, value); } }
        public static readonly DependencyProperty CanMoveProperty = DependencyProperty.Register("CanMove", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public bool CanMove { get { return (bool)GetValue(CanMoveProperty); } set { SetValue(CanMoveProperty, value); } }
        public static readonly DependencyProperty CanResizeProperty = DependencyProperty.Register("CanResize", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public bool CanResize { get { return (bool)GetValue(CanResizeProperty); } set { SetValue(CanResizeProperty, value); } }
        public static readonly DependencyProperty CanDeleteProperty = DependencyProperty.Register("CanDelete", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public bool CanDelete { get { return (bool)GetValue(CanDeleteProperty); } set { SetValue(CanDeleteProperty, value); } }
        public static readonly DependencyProperty CanCopyProperty = DependencyProperty.Register("CanCopy", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public bool CanCopy { get { return (bool)GetValue(CanCopyProperty); } set { SetValue(CanCopyProperty, value); } }
        public DiagramItem Owner { get; internal set; }
        internal DiagramControl diagram;
        IDiagramItem IDiagramItem.Owner { get { return Owner; } }
        IList<IDiagramItem> IDiagramItem.NestedItems { get { return new NestedItemList(NestedItems); } }
        protected internal virtual IList<DiagramItem> NestedItems { get { return Items; } }
        public DiagramItemController Controller { get { return controller ?? (controller = CreateController()); } }
        protected virtual DiagramItemController CreateController() { return new DiagramItemController(this); }
        protected virtual void InitializeCore() { }
        protected virtual void OnAttached(DiagramControl diagram) { }
        protected virtual void OnDetached(DiagramControl diagram) { }
        internal virtual bool ClipToBoundsInternal() { return false; }
        protected virtual object EditablePropertiesCacheKey { get { return GetType(); } }
        protected virtual IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>();
        }
    }
    /// <summary>The behaviour of one item on the surface: what it may do and which adorners it shows.</summary>
    public partial class DiagramItemController {
        public DiagramItemController(DiagramItem item) { Item = item; }
        public DiagramItemController(IDiagramItem item) : this((DiagramItem)item) { }
        public DiagramItem Item { get; private set; }
        protected DiagramControl Diagram { get { return Item.GetDiagram(); } }
        internal virtual bool CanDeleteCore() { return Item.CanDelete; }
        internal virtual bool CanCopyCore() { return Item.CanCopy; }
        internal virtual void BeforeDelete(DevExpress.Utils.ITransaction transaction) { }
        internal virtual Func<IDiagramItem> CustomStore() { return null; }
        protected virtual void UpdateLayout() { }
        internal virtual Rect GetInplaceEditAdornerBounds() { return GetBounds(); }
        internal virtual void OnDeleting(IDesiredDiagram desiredDiagram) { }
        internal virtual bool ActualCanResize { get { return Item.CanResize; } }
        internal virtual void SetParent(IDiagramItem owner, IDiagramControl diagram, int newIndex, Action after) { if(after != null) after(); }
        internal virtual IAdorner CreateDragPreviewAdorner(IDiagramControl diagram) { return null; }
        protected internal virtual DevExpress.Diagram.Core.Native.FontTraits GetFontTraits() { return new DevExpress.Diagram.Core.Native.FontTraits(Item); }
        protected internal virtual PropertyDescriptor GetTextProperty() { return null; }
        protected internal virtual IEnumerable<PropertyDescriptor> GetItemPropertiesCore() { return Enumerable.Empty<PropertyDescriptor>(); }
        protected internal virtual object ItemPropertiesCacheKey { get { return Item.GetType(); } }
        protected internal virtual object EditableItemPropertiesCacheKey { get { return Item.GetType(); } }
        protected internal virtual object ToolItemPropertiesCacheKey { get { return Item.GetType(); } }
        protected internal virtual IEnumerable<PropertyDescriptor> GetToolProperties() { return Enumerable.Empty<PropertyDescriptor>(); }
        protected internal virtual IEnumerable<PropertyDescriptor> GetEditablePropertiesCore() { return Enumerable.Empty<PropertyDescriptor>(); }
        internal virtual LayoutTraits GetLayoutTraits() { return null; }
        public IDiagramItem ParentItem { get { return Item.Owner; } }
        public void UpdateLayoutIfNeeded() { UpdateLayout(); }
        public LayoutTraits Layout { get { return GetLayoutTraits() ?? LayoutTraits.Empty(Item); } }
        internal virtual AdjustBoundaryBehavior GetAdjustBoundaryBehavior(Side side) { return AdjustBoundaryBehavior.None; }
        internal virtual IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPaddingInfo) { return null; }
        internal virtual void OnBoundsChangedCore(Rect_Angle oldBounds, Rect_Angle newBounds) { }
        internal virtual bool ClipToBoundsInternal() { return false; }
        internal virtual bool CanAddItemsCore(IEnumerable<IDiagramItem> items) { return true; }
        internal virtual Rect GetBounds() { return new Rect(Item.Position, new Size(Item.Width, Item.Height)); }
        internal virtual IEnumerable<IDiagramItem> GetRelatedItems(IMeasuredDiagram measuredDiagram) { return Enumerable.Empty<IDiagramItem>(); }
        protected internal virtual IEnumerable<IAdorner> CreateAdorners() { return Enumerable.Empty<IAdorner>(); }
        protected internal virtual DevExpress.Diagram.Core.Native.IInputElement CreateInputElement(ItemInputElementKind kind) { return new DiagramItemInputElement(Item, kind); }
        protected internal virtual bool CanAddItem(IDiagramItem item) { return true; }
    }
    public class DiagramRoot : DiagramContainerBase, IDiagramRoot {
        public DiagramRoot() { }
        /// <summary>A root made for the surface: it sits on the surface from the start.</summary>
        protected DiagramRoot(DiagramControl diagram) { this.diagram = diagram; }
        /// <summary>The surface the root sits on.</summary>
        protected internal DiagramControl diagramCore { get { return diagram; } }
        DiagramControl IDiagramRoot.Diagram { get { return diagram; } }
        protected virtual DiagramRootController CreateRootController() { return new DiagramRootController(this); }
        protected override DiagramItemController CreateController() { return CreateRootController(); }
    }
    public class DiagramRootController : DiagramItemController {
        public DiagramRootController(IDiagramRoot item) : base((DiagramItem)item) { }
    }
    /// <summary>The design surface: holds the root item and the selection.</summary>
    public partial class DiagramControl : System.Windows.Controls.Control, IDiagramControl {
        readonly List<DiagramItem> selectedItems = new List<DiagramItem>();
        DiagramItem rootItem;
        bool creatingRoot;
        public DiagramItem RootItem {
            get { if(rootItem == null && !creatingRoot) { creatingRoot = true; try { RootItem = CreateRootItem(); } finally { creatingRoot = false; } } return rootItem; }
            set { if(rootItem != null) rootItem.diagram = null; rootItem = value; if(value != null) value.diagram = this; }
        }
        IDiagramItem IDiagramControl.RootItem { get { return RootItem; } }
        public ReadOnlyCollection<DiagramItem> SelectedItems { get { return selectedItems.AsReadOnly(); } }
        IEnumerable<IDiagramItem> IDiagramControl.SelectedItems { get { return selectedItems; } }
        public DiagramItem PrimarySelection { get { return selectedItems.FirstOrDefault(); } }
        IDiagramItem IDiagramControl.PrimarySelection { get { return PrimarySelection; } }
        /// <summary>The selection seen as one object whose properties are the selected items' common values.</summary>
        public SelectionModel<IDiagramItem> SelectionModel { get { return new SelectionModel<IDiagramItem>(selectedItems.Cast<IDiagramItem>()); } }
        public UndoManager UndoManager { get; } = new UndoManager();
        public void SelectItem(IDiagramItem item) { selectedItems.Clear(); if(item is DiagramItem) selectedItems.Add((DiagramItem)item); OnSelectionChanged(new DiagramSelectionChangedEventArgs()); }
        /// <summary>Makes the item the only selected one (a new selection replaces the old one).</summary>
        public void SelectItem(IDiagramItem item, ModifySelectionMode mode) { SelectItem(item); }
        public void SelectItems(IEnumerable<IDiagramItem> items) { selectedItems.Clear(); selectedItems.AddRange(items.OfType<DiagramItem>()); OnSelectionChanged(new DiagramSelectionChangedEventArgs()); }
        public void ClearSelection() { selectedItems.Clear(); OnSelectionChanged(new DiagramSelectionChangedEventArgs()); }
        public IAdorner CreateAdorner(FrameworkElement element) { return new Adorner(element); }
        public IAdorner CreateBackgroundAdorner(FrameworkElement element) { return new Adorner(element); }
        public IAdorner CreateVRulerAdorner(FrameworkElement element) { return new Adorner(element); }
        public IAdorner CreateHRulerAdorner(FrameworkElement element) { return new Adorner(element); }
        public static readonly DependencyProperty ZoomFactorProperty = DependencyProperty.Register("ZoomFactor", typeof(double), typeof(DiagramControl),
            new PropertyMetadata(1d, (d, e) => { var diagram = (DiagramControl)d; var handler = diagram.ZoomFactorChanged; if(handler != null) handler(diagram, new DiagramZoomFactorChangedEventArgs((double)e.OldValue, (double)e.NewValue)); }));
        public double ZoomFactor { get { return (double)GetValue(ZoomFactorProperty); } set { SetValue(ZoomFactorProperty, value); } }
        public event EventHandler<DiagramZoomFactorChangedEventArgs> ZoomFactorChanged;
        public double MinDragDistance { get; set; } = 4;
        public ThicknessInfo ScrollMargin { get; set; }
        internal LayersHost layersHost;
        DiagramController controller;
        public DiagramController Controller { get { return controller ?? (controller = CreateController()); } }
        protected virtual DiagramController CreateController() { return new DiagramController(this); }
        public partial class AdornerFactory {
            public AdornerFactory(DiagramControl diagram) { Diagram = diagram; }
            protected DiagramControl Diagram { get; private set; }
        }
    }
    /// <summary>A diagram control that draws its items through a render layer and keeps page paddings.</summary>
    /// <summary>The surface's state that its items and adorners read: drawing bounds, the clone serializer, item changes.</summary>
    public partial class DiagramController {
        public DiagramController(DiagramControl diagram) { Diagram = diagram; ItemPropertiesCache = new ItemPropertiesCache(); }
        /// <summary>The property lists already made for item types (the property grid's cache).</summary>
        public ItemPropertiesCache ItemPropertiesCache { get; private set; }
        public DiagramControl Diagram { get; private set; }
        public Rect ActualDrawingBounds { get; set; }
        public event Action<IDiagramItem, ItemChangedKind> ItemChangedEvent;
        public void ItemChanged(IDiagramItem item, ItemChangedKind kind) { var handler = ItemChangedEvent; if(handler != null) handler(item, kind); }
    }
    public partial class DiagramControlWithRenderLayer : DiagramControl {
        public static readonly DependencyProperty LeftPaddingProperty = DependencyProperty.Register("LeftPadding", typeof(double), typeof(DiagramControlWithRenderLayer), new PropertyMetadata(0d));
        public static readonly DependencyProperty RightPaddingProperty = DependencyProperty.Register("RightPadding", typeof(double), typeof(DiagramControlWithRenderLayer), new PropertyMetadata(0d));
        public double LeftPadding { get { return (double)GetValue(LeftPaddingProperty); } set { SetValue(LeftPaddingProperty, value); } }
        public double RightPadding { get { return (double)GetValue(RightPaddingProperty); } set { SetValue(RightPaddingProperty, value); } }
        /// <summary>Has the rendered layer drawn again.</summary>
        public void InvalidateRenderLayer() { InvalidateVisual(); }
    }
    public class Adorner : IAdorner {
        public Adorner(FrameworkElement element) { Element = element; }
        public FrameworkElement Element { get; private set; }
        public Rect Bounds { get; set; }
    }
    public interface ISelectionPartAdorner { }
    public class SelectionAdorner : System.Windows.Controls.Control, ISelectionAdorner {
        public SelectionAdorner(DefaultSelectionLayerHandler selectionHandler, double? multipleSelectionMargin) {
            SelectionHandler = selectionHandler;
            MultipleSelectionMargin = multipleSelectionMargin;
        }
        public DefaultSelectionLayerHandler SelectionHandler { get; private set; }
        public double? MultipleSelectionMargin { get; private set; }
        public bool CanResize { get; private set; }
        public bool CanRotate { get; private set; }
        internal virtual void UpdateCore(bool canResize, bool canRotate, DevExpress.Diagram.Core.ResizeMode[] modes) { CanResize = canResize; CanRotate = canRotate; }
    }
    public class SelectionPartAdorner : System.Windows.Controls.Control, ISelectionPartAdorner {
        public SelectionPartAdorner(IDiagramItem item, bool isPrimarySelection) { Item = item; IsPrimarySelection = isPrimarySelection; }
        public IDiagramItem Item { get; private set; }
        public bool IsPrimarySelection { get; private set; }
    }
    /// <summary>Selection handling that takes its selected items from the given function.</summary>
    public class DefaultSelectionLayerHandler : ISelectionLayerHandler {
        readonly Func<IDiagramControl, IEnumerable<IDiagramItem>> getSelectedItems;
        public DefaultSelectionLayerHandler(IDiagramControl diagram, Func<IDiagramControl, IEnumerable<IDiagramItem>> getSelectedItems) {
            Diagram = diagram;
            this.getSelectedItems = getSelectedItems;
        }
        public IDiagramControl Diagram { get; private set; }
        public IEnumerable<IDiagramItem> GetSelectedItems(IDiagramControl diagram) { return getSelectedItems(diagram); }
    }
    public class DiagramSelectionChangedEventArgs : EventArgs { }
    public class DiagramZoomFactorChangedEventArgs : EventArgs {
        public DiagramZoomFactorChangedEventArgs(double oldValue, double newValue) { OldValue = oldValue; NewValue = newValue; }
        public double OldValue { get; private set; }
        public double NewValue { get; private set; }
    }
    public abstract class SelectionPartsLayerBase<T> where T : FrameworkElement {
        protected abstract T CreateAdornerElement(DiagramControl diagram, IDiagramItem item, bool isPrimarySelection);
    }
    public class AdornerLayer : System.Windows.Controls.Canvas {
        public static readonly DependencyProperty ForceBoundsRoundingProperty = DependencyProperty.RegisterAttached("ForceBoundsRounding", typeof(bool), typeof(AdornerLayer), new PropertyMetadata(false));
        public static void SetForceBoundsRounding(DependencyObject d, bool value) { d.SetValue(ForceBoundsRoundingProperty, value); }
        public static bool GetForceBoundsRounding(DependencyObject d) { return (bool)d.GetValue(ForceBoundsRoundingProperty); }
        internal readonly DiagramControl diagram;
        internal readonly List<Adorner> adorners = new List<Adorner>();
        internal double zoom = 1;
        internal Point offset;
        internal Rect viewport;
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.RegisterAttached("Zoom", typeof(double), typeof(AdornerLayer), new PropertyMetadata(1d));
        public static readonly DependencyProperty OffsetProperty = DependencyProperty.RegisterAttached("Offset", typeof(Point), typeof(AdornerLayer), new PropertyMetadata(new Point()));
        public static readonly DependencyProperty LocationProperty = DependencyProperty.RegisterAttached("Location", typeof(Point), typeof(AdornerLayer), new PropertyMetadata(new Point()));
        public static readonly DependencyProperty ViewportProperty = DependencyProperty.RegisterAttached("Viewport", typeof(Rect), typeof(AdornerLayer), new PropertyMetadata(Rect.Empty));
        public static readonly DependencyProperty ViewboxProperty = DependencyProperty.RegisterAttached("Viewbox", typeof(Size), typeof(AdornerLayer), new PropertyMetadata(Size.Empty));
        public static readonly DependencyProperty AdornerMarginProperty = DependencyProperty.RegisterAttached("AdornerMargin", typeof(Thickness), typeof(AdornerLayer), new PropertyMetadata(new Thickness()));
        public static void SetZoom(DependencyObject d, double value) { d.SetValue(ZoomProperty, value); }
        public static void SetOffset(DependencyObject d, Point value) { d.SetValue(OffsetProperty, value); }
        public static void SetLocation(DependencyObject d, Point value) { d.SetValue(LocationProperty, value); }
        public static void SetViewport(DependencyObject d, Rect value) { d.SetValue(ViewportProperty, value); }
        public static void SetViewbox(DependencyObject d, Size value) { d.SetValue(ViewboxProperty, value); }
        public static Thickness GetAdornerMargin(DependencyObject d) { return (Thickness)d.GetValue(AdornerMarginProperty); }
        public static void SetAdornerMargin(DependencyObject d, Thickness value) { d.SetValue(AdornerMarginProperty, value); }
        /// <summary>The adorner's bounds on screen: its bounds scaled by the zoom and moved by the offset.</summary>
        internal Rect GetBoundsDefault(Adorner adorner) {
            Rect bounds = adorner.Bounds;
            return new Rect(bounds.X * zoom - offset.X, bounds.Y * zoom - offset.Y, bounds.Width * zoom, bounds.Height * zoom);
        }
        public AdornerLayer(DiagramControl diagram) { this.diagram = diagram; if(diagram != null) diagram.adornerLayers.Add(this); }
        protected DiagramControl Diagram { get { return diagram; } }
        internal virtual void UpdateAdorner(Adorner adorner) { }
        internal virtual Rect GetBounds(Adorner adorner) { return GetBoundsDefault(adorner); }
        public class Adorner {
            public Adorner(FrameworkElement adornerElement) { AdornerElement = adornerElement; }
            public FrameworkElement AdornerElement { get; private set; }
            public Rect Bounds { get; set; }
        }
    }
    /// <summary>The property grid's cache of item property lists; the stand-in's grid makes them anew each time, so clearing has nothing to drop.</summary>
    public sealed class ItemPropertiesCache {
        public void ClearItemProperties() { }
        public void ClearItemEditableProperties() { }
    }
    public class LayersHost : System.Windows.Controls.Grid, ILayersHost {
        LayersHostController controller;
        public LayersHostController Controller { get { return controller ?? (controller = CreateController()); } }
        protected virtual LayersHostController CreateController() { return new LayersHostController(this); }
    }
    /// <summary>The shaded strip a ruler draws over the selected item's extent.</summary>
    public class RulerShadow : System.Windows.Controls.Control { }
    public class VerticalRuler : AdornerLayer { public VerticalRuler(DiagramControl diagram) : base(diagram) { } }
    public class HorizontalRuler : AdornerLayer { public HorizontalRuler(DiagramControl diagram) : base(diagram) { } }
    /// <summary>A ruler beside the surface.</summary>
    public abstract class RulerScaleBase : FrameworkElement {
        protected RulerScaleBase(Orientation orientation, DiagramControl diagram) { Orientation = orientation; Diagram = diagram; }
        public Orientation Orientation { get; private set; }
        protected DiagramControl Diagram { get; private set; }
        internal virtual double GetNearPadding() { return 0; }
        public double NearPadding { get; private set; }
        protected void UpdatePadding() { NearPadding = GetNearPadding(); }
    }
    /// <summary>Keeps a target item list in step with a source list (optionally in reverse order).</summary>
    public static class CollectionBindingHelper {
        public static void Bind<TTarget, TSource>(IList<TTarget> target, Func<TSource, TTarget> toTarget, IList<TSource> source, Func<TTarget, TSource> toSource, bool reverse, bool useStrongReferences) {
            Action fill = () => {
                target.Clear();
                var items = reverse ? source.Reverse() : source;
                foreach(var item in items) target.Add(toTarget(item));
            };
            fill();
            var notifying = source as System.Collections.Specialized.INotifyCollectionChanged;
            if(notifying != null)
                notifying.CollectionChanged += (s, e) => fill();
        }
    }
    /// <summary>Gives a surface element the factory of its input element (what a click on it hits).</summary>
    public static class DiagramInput {
        public static readonly DependencyProperty InputElementFactoryProperty = DependencyProperty.RegisterAttached("InputElementFactory", typeof(Func<DevExpress.Diagram.Core.Native.IInputElement>), typeof(DiagramInput), new PropertyMetadata(null));
        public static void SetInputElementFactory(DependencyObject d, Func<DevExpress.Diagram.Core.Native.IInputElement> factory) { d.SetValue(InputElementFactoryProperty, factory); }
        public static Func<DevExpress.Diagram.Core.Native.IInputElement> GetInputElementFactory(DependencyObject d) { return (Func<DevExpress.Diagram.Core.Native.IInputElement>)d.GetValue(InputElementFactoryProperty); }
    }
    public static class FrameworkElementExtensions {
        public static void SetBounds(this FrameworkElement element, Rect bounds) {
            System.Windows.Controls.Canvas.SetLeft(element, bounds.X);
            System.Windows.Controls.Canvas.SetTop(element, bounds.Y);
            element.Width = bounds.Width;
            element.Height = bounds.Height;
        }
    }
    public static class DiagramItemExtensions {
        public static void SetLogicalParent(this DiagramItem item, DiagramItem parent) { item.Owner = parent; }
        public static void SetBounds(this DiagramItem item, Rect bounds) { DevExpress.Diagram.Core.Native.IDiagramItemExtensions.SetBounds(item, bounds); }
        /// <summary>The surface whose root item is this item's topmost owner, or null while detached.</summary>
        public static DiagramControl GetDiagram(this DiagramItem item) {
            DiagramItem current = item;
            while(current != null && current.Owner != null) current = current.Owner;
            return current == null ? null : current.diagram;
        }
    }
}

namespace DevExpress.Diagram.Core.Native {
    /// <summary>Places the layers of a layers host: the scale and the offset they are shown at.</summary>
    public class LayersHostController {
        public LayersHostController(ILayersHost layersHost) { LayersHost = layersHost; }
        protected ILayersHost LayersHost { get; private set; }
        /// <summary>The diagram whose template holds the layers host.</summary>
        protected DevExpress.Xpf.Diagram.DiagramControl Diagram { get { var element = LayersHost as FrameworkElement; return element == null ? null : element.TemplatedParent as DevExpress.Xpf.Diagram.DiagramControl; } }
        /// <summary>Where the layers' origin is shown: at the host's origin.</summary>
        protected virtual Point GetDisplayOffset() { return new Point(); }
        protected virtual double ViewportScale { get { return 1; } }
        protected virtual ThicknessInfo GetScrollMargin() { return new ThicknessInfo(); }
        /// <summary>Maps diagram (logical) coordinates to the displayed ones: scaled by the viewport scale, then moved by the display offset.</summary>
        public System.Windows.Media.Transform CreateLogicToDisplayTransform() {
            var transform = new System.Windows.Media.TransformGroup();
            transform.Children.Add(new System.Windows.Media.ScaleTransform(ViewportScale, ViewportScale));
            Point offset = GetDisplayOffset();
            transform.Children.Add(new System.Windows.Media.TranslateTransform(offset.X, offset.Y));
            return transform;
        }
        /// <summary>Brings the layers up to date after the viewport changed; the stand-in's layers draw nothing, so there is nothing to update.</summary>
        public virtual void UpdateOnChangeViewport() { }
    }
}
