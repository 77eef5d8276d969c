// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: adorners, the adorner factory, the in-place editor, snapping,
// drag data and ruler units of the design surface), written from 002's calls. Nothing is drawn; snapping keeps places.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Diagram.Core {
    /// <summary>An adorner whose element plays the role T (a selection frame, an in-place editor...).</summary>
    public interface IAdorner<out T> : IAdorner {
        T Model { get; }
    }
    public interface ISelectionAdorner { }
    public interface IInplaceEditorAdorner {
        /// <summary>Drops the edit: the item keeps the value it had when editing began.</summary>
        void Undo();
    }
    public interface IAdornerFactory {
        IAdorner<IInplaceEditorAdorner> CreateInplaceEditor(IDiagramItem item);
    }
    /// <summary>One ruler step: the zoom level up to which it is used and the distance (in units) between its marks.</summary>
    public sealed class MeasureUnitStepData {
        public MeasureUnitStepData(double zoomLevel, double step) { ZoomLevel = zoomLevel; Step = step; }
        public double ZoomLevel { get; private set; }
        public double Step { get; private set; }
    }
    /// <summary>The unit the rulers count in: units per inch (Dpi), the ruler label multiplier, the name and the steps.</summary>
    public sealed class MeasureUnit {
        public MeasureUnit(double dpi, double multiplier, string name, MeasureUnitStepData[] stepsData) {
            Dpi = dpi; Multiplier = multiplier; Name = name; StepsData = stepsData;
        }
        public double Dpi { get; private set; }
        public double Multiplier { get; private set; }
        public string Name { get; private set; }
        public MeasureUnitStepData[] StepsData { get; private set; }
    }
    public static class MeasureUnits {
        static MeasureUnitStepData[] Steps(double unit) {
            return new[] { 0.25, 0.5, 1.0, 2.0, 4.0 }.Select(zoom => new MeasureUnitStepData(zoom, unit / zoom)).ToArray();
        }
        public static readonly MeasureUnit Inches = new MeasureUnit(100, 100, "Inches", Steps(100));
        public static readonly MeasureUnit Millimeters = new MeasureUnit(254, 10, "Millimeters", Steps(100));
        public static readonly MeasureUnit Pixels = new MeasureUnit(96, 1, "Pixels", Steps(100));
    }
    /// <summary>The outcome of snapping a value.</summary>
    public sealed class SnapResult<T> {
        public SnapResult(T result) { Result = result; }
        public T Result { get; private set; }
    }
    /// <summary>What a dragged rectangle snaps to; the stand-in keeps no snap lines, so a rectangle stays where it is put.</summary>
    public sealed class SnapInfo {
        public static readonly SnapInfo Empty = new SnapInfo();
        public SnapResult<Rect> SnapRectLocation(Rect rect) { return new SnapResult<Rect>(rect); }
        public SnapResult<Rect> SnapRectLocation(Rect rect, Point offset) { return new SnapResult<Rect>(rect); }
    }
    public enum MoveEffect { Move, Copy }
    /// <summary>The items a drag takes: the dragged items (SourceItems).</summary>
    public sealed class DiagramDragItems {
        public DiagramDragItems(IEnumerable<IDiagramItem> sourceItems) { SourceItems = sourceItems.ToArray(); }
        public IDiagramItem[] SourceItems { get; private set; }
    }
    /// <summary>The data a drag of diagram items carries.</summary>
    public class DiagramDragDropData {
        readonly IDiagramItem[] items;
        public DiagramDragDropData(IEnumerable<IDiagramItem> items) { this.items = items.ToArray(); }
        public DiagramDragItems GetItems(MoveEffect effect) { return new DiagramDragItems(items); }
    }
}

namespace DevExpress.Diagram.Core.Native {
    public static class DiagramSnapExtensions {
        public static SnapInfo GetSnapInfo(this IDiagramControl diagram, IEnumerable<IDiagramItem> items, Point position, bool snapToGrid, bool snapToItems) { return SnapInfo.Empty; }
        public static SnapInfo GetSnapInfo(this IDiagramControl diagram, IEnumerable<IDiagramItem> items, Func<IDiagramItem> getParent, bool snapToGrid, bool snapToItems) { return SnapInfo.Empty; }
    }
}

namespace DevExpress.Xpf.Diagram {
    public class Adorner<T> : Adorner, IAdorner<T> {
        public Adorner(FrameworkElement element, T model) : base(element) { Model = model; }
        public T Model { get; private set; }
    }
    public class DiagramCustomGetEditableItemPropertiesCacheKeyEventArgs : EventArgs {
        public DiagramCustomGetEditableItemPropertiesCacheKeyEventArgs(DiagramItem item, object cacheKey) { Item = item; CacheKey = cacheKey; }
        public DiagramItem Item { get; private set; }
        /// <summary>The key the item's editable properties are cached under; null keeps them out of the cache.</summary>
        public object CacheKey { get; set; }
    }
    /// <summary>The in-place editor of an item's text; it edits a copy, and Undo puts the copy back to the item's value.</summary>
    public class ItemEditorControl : System.Windows.Controls.Control, IInplaceEditorAdorner {
        readonly object originalValue;
        public ItemEditorControl(DiagramItem item, DiagramControl diagram) {
            Item = item; Diagram = diagram;
            PropertyDescriptor property = item.Controller.GetTextProperty();
            originalValue = property == null ? null : property.GetValue(item);
            EditValue = originalValue;
        }
        public DiagramItem Item { get; private set; }
        protected DiagramControl Diagram { get; private set; }
        public object EditValue { get; set; }
        void IInplaceEditorAdorner.Undo() { EditValue = originalValue; }
    }
    public partial class DiagramControl {
        public IAdorner<TModel> CreateAdornerEx<TElement, TModel>(TElement element) where TElement : FrameworkElement, TModel {
            return new Adorner<TModel>(element, element);
        }
        IAdornerFactory adornerFactory;
        /// <summary>The factory the surface makes its selection frames and in-place editors with.</summary>
        internal IAdornerFactory Adorners { get { return adornerFactory ?? (adornerFactory = CreateAdornerFactory()); } }
        internal virtual IAdornerFactory CreateAdornerFactory() { return new AdornerFactory(this); }
        public event EventHandler<DiagramSelectionChangedEventArgs> SelectionChanged;
        protected virtual void OnSelectionChanged(DiagramSelectionChangedEventArgs e) {
            var handler = SelectionChanged;
            if(handler != null) handler(this, e);
        }
        public event EventHandler<DiagramCustomGetEditableItemPropertiesCacheKeyEventArgs> CustomGetEditableItemPropertiesCacheKey;
        /// <summary>The key the item's editable properties are cached under, after the CustomGetEditableItemPropertiesCacheKey handlers.</summary>
        internal object GetEditableItemPropertiesCacheKey(DiagramItem item) {
            var args = new DiagramCustomGetEditableItemPropertiesCacheKeyEventArgs(item, item.Controller.EditableItemPropertiesCacheKey);
            var handler = CustomGetEditableItemPropertiesCacheKey;
            if(handler != null) handler(this, args);
            return args.CacheKey;
        }
        public static readonly DependencyProperty MeasureUnitProperty = DependencyProperty.Register("MeasureUnit", typeof(MeasureUnit), typeof(DiagramControl), new PropertyMetadata(MeasureUnits.Pixels));
        /// <summary>The unit the rulers count in.</summary>
        public MeasureUnit MeasureUnit { get { return (MeasureUnit)GetValue(MeasureUnitProperty); } set { SetValue(MeasureUnitProperty, value); } }
        /// <summary>The actions of the surface's context menu; the plain surface has none.</summary>
        protected internal virtual IEnumerable<DevExpress.Xpf.Bars.IBarManagerControllerAction> CreateContextMenu() { return Enumerable.Empty<DevExpress.Xpf.Bars.IBarManagerControllerAction>(); }
        /// <summary>Makes the surface's root item; the surface makes it when the root is first read and none was set.</summary>
        protected virtual DiagramRoot CreateRootItem() { return new DiagramRoot(); }
        public partial class AdornerFactory : IAdornerFactory {
            public virtual IAdorner<IInplaceEditorAdorner> CreateInplaceEditor(IDiagramItem item) {
                return Diagram.CreateAdornerEx<ItemEditorControl, IInplaceEditorAdorner>(new ItemEditorControl((DiagramItem)item, Diagram));
            }
            internal virtual IAdorner<ISelectionPartAdorner> CreateSelectionPartAdorner(IDiagramItem item, bool isPrimarySelection) {
                return Diagram.CreateAdornerEx<SelectionPartAdorner, ISelectionPartAdorner>(new SelectionPartAdorner(item, isPrimarySelection));
            }
            internal virtual IAdorner<ISelectionAdorner> CreateSelectionAdorner(DefaultSelectionLayerHandler handler, double? multipleSelectionMargin) {
                return Diagram.CreateAdornerEx<SelectionAdorner, ISelectionAdorner>(new SelectionAdorner(handler, multipleSelectionMargin));
            }
        }
    }
}
