// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: fonts, layout and drawing helpers of the design surface),
// written from 002's calls (src/XRDiagram, ReportDesignerCommands*). Called members only, plain bodies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;

namespace DevExpress.Diagram.Core.Native {
    // The property grid edits the type's items in a collection editor.
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class UseCollectionEditorAttribute : Attribute { }

    /// <summary>The font of an item (size and the bold, italic, underline, strikethrough flags), read from and written to the item.</summary>
    public class FontTraits {
        public FontTraits(IDiagramItem item) { Item = item; }
        public IDiagramItem Item { get; private set; }
        System.Windows.Controls.Control Control { get { return Item as System.Windows.Controls.Control; } }
        DevExpress.Xpf.Diagram.DiagramItem DiagramItem { get { return Item as DevExpress.Xpf.Diagram.DiagramItem; } }
        public double FontSize {
            get { return Control == null ? 0 : Control.FontSize; }
            set { if(Control != null) Control.FontSize = value; }
        }
        public bool IsFontBold {
            get { return Control != null && FontHelper.FontWeightToIsBold(Control.FontWeight); }
            set { if(Control != null) Control.FontWeight = FontHelper.IsBoldToFontWeight(value); }
        }
        public bool IsFontItalic {
            get { return Control != null && FontHelper.FontStyleToIsItalic(Control.FontStyle); }
            set { if(Control != null) Control.FontStyle = FontHelper.IsItalicToFontStyle(value); }
        }
        public bool IsFontUnderline {
            get { return DiagramItem != null && FontHelper.TextDecorationsToIsUnderline(DiagramItem.TextDecorations); }
            set { if(DiagramItem != null) DiagramItem.TextDecorations = FontHelper.IsUnderlineToTextDecorations(value, DiagramItem.TextDecorations); }
        }
        public bool IsFontStrikethrough {
            get { return DiagramItem != null && FontHelper.TextDecorationsToIsStrikethrough(DiagramItem.TextDecorations); }
            set { if(DiagramItem != null) DiagramItem.TextDecorations = FontHelper.IsStrikethroughToTextDecorations(value, DiagramItem.TextDecorations); }
        }
    }

    /// <summary>Reads and sets the bold, italic, underline and strikethrough flags of WPF font values.</summary>
    public static class FontHelper {
        public static bool FontWeightToIsBold(FontWeight weight) { return weight.ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight(); }
        public static FontWeight IsBoldToFontWeight(bool isBold) { return isBold ? FontWeights.Bold : FontWeights.Normal; }
        public static bool FontStyleToIsItalic(FontStyle style) { return style != FontStyles.Normal; }
        public static FontStyle IsItalicToFontStyle(bool isItalic) { return isItalic ? FontStyles.Italic : FontStyles.Normal; }
        public static bool TextDecorationsToIsUnderline(TextDecorationCollection decorations) { return Has(decorations, TextDecorationLocation.Underline); }
        public static bool TextDecorationsToIsStrikethrough(TextDecorationCollection decorations) { return Has(decorations, TextDecorationLocation.Strikethrough); }
        public static TextDecorationCollection IsUnderlineToTextDecorations(bool value, TextDecorationCollection decorations) {
            return With(decorations, TextDecorationLocation.Underline, TextDecorations.Underline, value);
        }
        public static TextDecorationCollection IsStrikethroughToTextDecorations(bool value, TextDecorationCollection decorations) {
            return With(decorations, TextDecorationLocation.Strikethrough, TextDecorations.Strikethrough, value);
        }
        static bool Has(TextDecorationCollection decorations, TextDecorationLocation location) {
            return decorations != null && decorations.Any(x => x.Location == location);
        }
        static TextDecorationCollection With(TextDecorationCollection decorations, TextDecorationLocation location, TextDecorationCollection added, bool value) {
            var result = new TextDecorationCollection((decorations ?? new TextDecorationCollection()).Where(x => x.Location != location));
            if(value)
                foreach(var decoration in added) result.Add(decoration);
            return result;
        }
    }

    public static class RectDrawingExtensions {
        public static Rect Round(this Rect rect) { return new Rect(Math.Round(rect.X), Math.Round(rect.Y), Math.Round(rect.Width), Math.Round(rect.Height)); }
        /// <summary>Each side that lies within epsilon of the base rectangle's takes the base value.</summary>
        public static Rect RemoveBias(this Rect rect, Rect baseRect, double epsilon) {
            return new Rect(MathHelper.RemoveBias(rect.X, baseRect.X, epsilon), MathHelper.RemoveBias(rect.Y, baseRect.Y, epsilon),
                MathHelper.RemoveBias(rect.Width, baseRect.Width, epsilon), MathHelper.RemoveBias(rect.Height, baseRect.Height, epsilon));
        }
        public static Rect TransformRect(this Rect rect, System.Windows.Media.GeneralTransform transform) { return transform.TransformBounds(rect); }
        public static System.Drawing.Rectangle ToWinFormsRectangle(this Rect rect) {
            return new System.Drawing.Rectangle((int)Math.Round(rect.X), (int)Math.Round(rect.Y), (int)Math.Round(rect.Width), (int)Math.Round(rect.Height));
        }
        /// <summary>The rectangle (in 96-dpi pixels) in units of the given dpi.</summary>
        public static System.Drawing.RectangleF ToRectangleF(this Rect rect, float dpi) {
            float k = dpi / 96f;
            return new System.Drawing.RectangleF((float)rect.X * k, (float)rect.Y * k, (float)rect.Width * k, (float)rect.Height * k);
        }
    }
}

namespace DevExpress.Xpf.Diagram.Native {
    // The platform (WPF) font values serve as the core values as they are.
    public static class FontValueExtensions {
        public static FontWeight ToCoreFontWeight(this FontWeight value) { return value; }
        public static FontWeight ToPlatformFontWeight(this FontWeight value) { return value; }
        public static FontStyle ToCoreFontStyle(this FontStyle value) { return value; }
        public static FontStyle ToPlatformFontStyle(this FontStyle value) { return value; }
        public static TextDecorationCollection ToCoreTextDecoration(this TextDecorationCollection value) { return value; }
        public static TextDecorationCollection ToPlatformTextDecoration(this TextDecorationCollection value) { return value; }
    }
}

namespace DevExpress.Xpf {
    using DevExpress.Diagram.Core;
    public static class AdornerExtensions {
        /// <summary>Marks the adorner to be drawn above the others; the stand-in draws none, so it is handed back as it is.</summary>
        public static IAdorner MakeTopmostEx(this IAdorner adorner) { return adorner; }
    }
}

namespace DevExpress.Diagram.Core.InteractiveLayout {
    using System.ComponentModel;
    using DevExpress.Diagram.Core.Native;
    /// <summary>Sets one property of an item to the value its getter gives when the layout is applied (undoable).</summary>
    public abstract class PropertyAdjustment<T> : IAdjustment {
        readonly IDiagramItem item;
        readonly PropertyDescriptor property;
        readonly Func<T> getValue;
        protected PropertyAdjustment(IDiagramItem item, PropertyDescriptor property, Func<T> getValue) {
            this.item = item; this.property = property; this.getValue = getValue;
        }
        public AdjustmentData Apply(DevExpress.Utils.ITransaction transaction, Func<IDiagramItem, bool> isInvalidated, bool forceRouting) {
            object value = getValue();
            if(!Equals(property.GetValue(item), value))
                DiagramPropertyActions.SetItemProperty(transaction, item, value, property);
            return new AdjustmentData();
        }
    }
    public class DoubleAdjustment : PropertyAdjustment<double> {
        public DoubleAdjustment(IDiagramItem item, PropertyDescriptor property, Func<double> getValue) : base(item, property, getValue) { }
    }
    public class PointAdjustment : PropertyAdjustment<Point> {
        public PointAdjustment(IDiagramItem item, PropertyDescriptor property, Func<Point> getValue) : base(item, property, getValue) { }
    }
    public class SizeAdjustment : IAdjustment {
        readonly IAdjustment adjustment;
        public SizeAdjustment(IDiagramItem item, PropertyDescriptor property, Func<Size> getValue) {
            adjustment = new SizeValueAdjustment(item, property, getValue);
        }
        /// <summary>Sets the width and the height as two properties.</summary>
        public SizeAdjustment(IDiagramItem item, PropertyDescriptor widthProperty, PropertyDescriptor heightProperty, Func<Size> getValue) {
            adjustment = new DevExpress.Diagram.Core.InteractiveLayout.Native.CombinedAdjustment(new IAdjustment[] {
                new DoubleAdjustment(item, widthProperty, () => getValue().Width), new DoubleAdjustment(item, heightProperty, () => getValue().Height) });
        }
        public AdjustmentData Apply(DevExpress.Utils.ITransaction transaction, Func<IDiagramItem, bool> isInvalidated, bool forceRouting) {
            return adjustment.Apply(transaction, isInvalidated, forceRouting);
        }
        sealed class SizeValueAdjustment : PropertyAdjustment<Size> {
            public SizeValueAdjustment(IDiagramItem item, PropertyDescriptor property, Func<Size> getValue) : base(item, property, getValue) { }
        }
    }
}

namespace DevExpress.Diagram.Core.InteractiveLayout.Native {
    /// <summary>Applies its adjustments one after another.</summary>
    public class CombinedAdjustment : IAdjustment {
        readonly IAdjustment[] adjustments;
        public CombinedAdjustment(IAdjustment[] adjustments) { this.adjustments = adjustments; }
        public AdjustmentData Apply(DevExpress.Utils.ITransaction transaction, Func<IDiagramItem, bool> isInvalidated, bool forceRouting) {
            foreach(var adjustment in adjustments.Where(x => x != null))
                adjustment.Apply(transaction, isInvalidated, forceRouting);
            return new AdjustmentData();
        }
    }
}

namespace DevExpress.Mvvm.Native {
    using System.ComponentModel;
    using System.Linq.Expressions;
    public static class PropertyExpressionExtensions {
        /// <summary>The descriptor of the property the expression reads (x => x.Name).</summary>
        public static string GetPropertyName<T, TProperty>(this Expression<Func<T, TProperty>> expression) { return ExpressionHelper.GetPropertyName(expression); }
        public static PropertyDescriptor GetProperty<T, TProperty>(this Expression<Func<T, TProperty>> expression) {
            return TypeDescriptor.GetProperties(typeof(T))[ExpressionHelper.GetPropertyName(expression)];
        }
    }
}

namespace DevExpress.Mvvm.UI {
    /// <summary>A view service that works for the element it is attached to.</summary>
    public abstract class ServiceBase {
        public DependencyObject AssociatedObject { get; private set; }
        public void Attach(DependencyObject associatedObject) { AssociatedObject = associatedObject; }
        public void Detach() { AssociatedObject = null; }
    }
}

namespace DevExpress.Xpf.Core.Native {
    using System.Windows.Media;
    public static class ScreenHelper {
        /// <summary>The horizontal scale of the primary screen (its dpi over 96).</summary>
        public static double ScaleX {
            get { using(var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero)) return graphics.DpiX / 96.0; }
        }
        /// <summary>The horizontal device scale of the screen the visual is shown on (1 at 96 dpi or while not shown).</summary>
        public static double GetScaleX(Visual visual) {
            var source = visual == null ? null : PresentationSource.FromVisual(visual);
            return source == null || source.CompositionTarget == null ? 1.0 : source.CompositionTarget.TransformToDevice.M11;
        }
    }
}

namespace DevExpress.Diagram.Core.InteractiveLayout {
    [Flags]
    public enum Orientations { None = 0, Horizontal = 1, Vertical = 2 }
    /// <summary>The diagram as the layout measures it.</summary>
    public partial class DesiredDiagram : IDesiredDiagram, IMeasuredDiagram {
        internal readonly IDiagramControl diagram;
        public DesiredDiagram(IDiagramControl diagram) { this.diagram = diagram; }
    }
}

namespace DevExpress.Diagram.Core.Native {
    using DevExpress.Diagram.Core.InteractiveLayout;
    public static partial class ItemLayoutBehaviorHelper {
        /// <summary>The smallest size the item may be resized to: its own minimum size (the stand-in measures no content).</summary>
        public static Size? GetMinResizingSize(IDiagramItem item, bool respectActualSizeConstraints, bool respectPadding, Rect? bounds, IActualPaddingInfo actualPaddingInfo,
            Orientations orientations, Sides sides, IMeasuredDiagram measuredDiagram) {
            var element = item as FrameworkElement;
            return element == null ? new Size() : new Size(element.MinWidth, element.MinHeight);
        }
        public static bool IsInvalidated(IDiagramItem item, IMeasuredDiagram measuredDiagram) { return false; }
    }
    public static class DesiredLayoutExtensions {
        public static IEnumerable<IDiagramItem> DesiredNestedItems(this IDiagramItem item, IMeasuredDiagram measuredDiagram) { return item.NestedItems; }
        public static IEnumerable<IDiagramItem> DesiredNestedItems(this IDiagramItem item, IDesiredDiagram desiredDiagram) { return item.NestedItems; }
        /// <summary>The bounds written for the item in this layout pass; null while none were written.</summary>
        public static ItemBoundsInfo DesiredBoundsInfo(this IDiagramItem item, IMeasuredDiagram measuredDiagram) {
            var diagram = measuredDiagram as DesiredDiagram;
            ItemBoundsInfo info;
            return diagram != null && diagram.written.TryGetValue(item, out info) ? info : null;
        }
        /// <summary>A value of the item's desired bounds; the stand-in measures nothing, so the fallback gives it.</summary>
        public static T DesiredBounds<T>(this IDiagramItem item, Func<Rect_Angle, T> getValue, Func<T> fallback, IDesiredDiagram desiredDiagram) { return fallback(); }
        /// <summary>The padding the layout gives the container: its actual padding.</summary>
        public static Thickness DesiredActualPadding(this IDiagramContainerBase item, IMeasuredDiagram measuredDiagram) { return item.ActualPadding; }
        /// <summary>The rectangle grown by the thickness on each side (shrunk by a negative one).</summary>
        public static Rect Inflate(this Rect rect, Thickness thickness) {
            return new Rect(rect.X - thickness.Left, rect.Y - thickness.Top, Math.Max(0, rect.Width + thickness.Left + thickness.Right), Math.Max(0, rect.Height + thickness.Top + thickness.Bottom));
        }
        public static Point GetRelativePosition(this IDiagramItem item, Point point) { return item.GetItemRelativePosition(point); }
        public static Thickness Invert(this Thickness thickness) { return new Thickness(-thickness.Left, -thickness.Top, -thickness.Right, -thickness.Bottom); }
        /// <summary>The point (in diagram coordinates) relative to the item's top left corner.</summary>
        public static Point GetItemRelativePosition(this IDiagramItem item, Point point) {
            Rect bounds = item.DiagramBounds();
            return new Point(point.X - bounds.X, point.Y - bounds.Y);
        }
        /// <summary>The rectangle (in diagram coordinates) relative to the item's top left corner.</summary>
        public static Rect GetItemRelativeRect(this IDiagramItem item, Rect rect) {
            Rect bounds = item.DiagramBounds();
            return new Rect(rect.X - bounds.X, rect.Y - bounds.Y, rect.Width, rect.Height);
        }
    }
}

namespace DevExpress.Diagram.Core.InteractiveLayout.Native {
    using DevExpress.Diagram.Core.Native;
    /// <summary>A layout behavior that leaves the nested items where they are.</summary>
    public class ContainerLayoutBehavior : ILayoutBehavior<IDiagramContainerBase> {
        public virtual void UpdateLayout(IDiagramContainerBase item) { }
        public virtual void ArrangeNestedItems(IDiagramContainerBase item, IMeasuredDiagram measuredDiagram) { }
        public virtual ItemBoundsInfo MeasureBounds(IDiagramContainerBase item, IDesiredDiagram desiredDiagram) { return new ItemBoundsInfo(item, new Rect_Angle(item.DiagramBounds(), item.Angle)); }
        public virtual IMeasureInfo MeasureInfo(IDiagramContainerBase item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) { return null; }
        public virtual RectArea GetMaxChildBounds(IDiagramContainerBase item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) { return default(RectArea); }
        public virtual Size? GetMinResizingSize(IDiagramContainerBase item, Sides sides, IMeasuredDiagram measuredDiagram) {
            return DevExpress.Diagram.Core.Native.ItemLayoutBehaviorHelper.GetMinResizingSize(item, true, false, null, null, Orientations.None, sides, measuredDiagram);
        }
    }
    public class ListLayoutBehavior : ContainerLayoutBehavior { }
    /// <summary>
    /// IsStretched is only kept here, and this stub's list and stack behaviors arrange nothing,
    /// leaving nested items where they are. In DevExpress these behaviors place a container's
    /// nested items one after another.
    /// </summary>
    public class StackLayoutBehavior : ContainerLayoutBehavior {
        public StackLayoutBehavior(Func<IDiagramItem, bool> isStretched) { IsStretched = isStretched; }
        public Func<IDiagramItem, bool> IsStretched { get; private set; }
    }
}

namespace DevExpress.Diagram.Core {
    public enum ModifySelectionMode { ReplaceSelection, New }
}

namespace DevExpress.Diagram.Core.InteractiveLayout.Native {
    using System.ComponentModel;
    using DevExpress.Diagram.Core.Native;
    public static class DiagramItemProperties {
        /// <summary>The item's bounds in the diagram with its angle, as one property.</summary>
        public static readonly PropertyDescriptor BoundsProperty = new BoundsPropertyDescriptor();
        public static readonly PropertyDescriptor WidthProperty = new ItemPropertyDescriptor<double>("Width", x => x.Width, (x, value) => x.Width = value);
        public static readonly PropertyDescriptor HeightProperty = new ItemPropertyDescriptor<double>("Height", x => x.Height, (x, value) => x.Height = value);
        sealed class ItemPropertyDescriptor<T> : PropertyDescriptor {
            readonly Func<IDiagramItem, T> getValue;
            readonly Action<IDiagramItem, T> setValue;
            public ItemPropertyDescriptor(string name, Func<IDiagramItem, T> getValue, Action<IDiagramItem, T> setValue) : base(name, null) { this.getValue = getValue; this.setValue = setValue; }
            public override Type ComponentType { get { return typeof(IDiagramItem); } }
            public override Type PropertyType { get { return typeof(T); } }
            public override bool IsReadOnly { get { return false; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return getValue((IDiagramItem)component); }
            public override void SetValue(object component, object value) { setValue((IDiagramItem)component, (T)value); }
        }
        sealed class BoundsPropertyDescriptor : PropertyDescriptor {
            public BoundsPropertyDescriptor() : base("Bounds", null) { }
            public override Type ComponentType { get { return typeof(IDiagramItem); } }
            public override Type PropertyType { get { return typeof(Rect_Angle); } }
            public override bool IsReadOnly { get { return false; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) {
                var item = (IDiagramItem)component;
                return new Rect_Angle(item.DiagramBounds(), item.Angle);
            }
            public override void SetValue(object component, object value) {
                var item = (IDiagramItem)component;
                var bounds = (Rect_Angle)value;
                item.SetBounds(bounds.Rect);
                item.Angle = bounds.Angle;
            }
        }
    }
}

namespace DevExpress.Internal {
    // Called by their full names next to the DevExpress.Mvvm.Native helpers, so plain static methods (no extensions).
    public static class MayBe {
        public static TR With<TI, TR>(TI input, Func<TI, TR> evaluator) where TI : class where TR : class { return input == null ? null : evaluator(input); }
        public static TI Do<TI>(TI input, Action<TI> action) where TI : class { if(input != null) action(input); return input; }
    }
    public static class LinqExtensions {
        public static IEnumerable<T> Yield<T>(T item) { yield return item; }
    }
}

namespace DevExpress.Xpf.Diagram {
    public static class ModifierKeysHelper {
        public static System.Windows.Input.ModifierKeys GetKeyboardModifiers() { return System.Windows.Input.Keyboard.Modifiers; }
    }
}

namespace DevExpress.Mvvm.Native {
    public static class DependencyPropertyManager {
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata metadata) {
            return DependencyProperty.Register(name, propertyType, ownerType, metadata);
        }
    }
}

namespace DevExpress.Diagram.Core.Native {
    public static class DiagramControlSelectionExtensions {
        /// <summary>Every item under the diagram's root, outer items first.</summary>
        public static IEnumerable<IDiagramItem> Items(this IDiagramControl diagram) {
            var pending = new Stack<IDiagramItem>(diagram.RootItem.NestedItems.Reverse());
            while(pending.Count > 0) {
                var item = pending.Pop();
                yield return item;
                foreach(var nested in item.NestedItems.Reverse()) pending.Push(nested);
            }
        }
        /// <summary>Makes the item the only selected item of the diagram.</summary>
        public static void SelectItem(this IDiagramControl diagram, IDiagramItem item) { ((DevExpress.Xpf.Diagram.DiagramControl)diagram).SelectItem(item); }
    }
}

namespace DevExpress.Xpf.Diagram {
    using DevExpress.Diagram.Core.Native;
    /// <summary>The selection layer of an item that shows no selection: it finds no selected items.</summary>
    public sealed class EmptySelectionLayer : ISelectionLayer {
        public static readonly EmptySelectionLayer Instance = new EmptySelectionLayer();
        public ISelectionLayerHandler CreateSelectionHandler(IDiagramControl diagram) { return new EmptySelectionLayerHandler(); }
        sealed class EmptySelectionLayerHandler : ISelectionLayerHandler {
            public IEnumerable<IDiagramItem> GetSelectedItems(IDiagramControl diagram) { return Enumerable.Empty<IDiagramItem>(); }
        }
    }
}

namespace DevExpress.Diagram.Core.Native {
    using DevExpress.Utils;
    using DevExpress.Xpf.Diagram;
    /// <summary>The items to select once an action has run.</summary>
    public sealed class RestoreSelectionInfo {
        readonly IDiagramItem[] items;
        RestoreSelectionInfo(IDiagramItem[] items) { this.items = items; }
        public static RestoreSelectionInfo RestoreSpecificItems(params IDiagramItem[] items) { return new RestoreSelectionInfo(items); }
        public void Restore(IDiagramControl diagram) {
            var control = diagram as DiagramControl;
            if(control != null) control.SelectItems(items.Where(x => x != null));
        }
    }
    /// <summary>Adds items to and removes them from their owners, undoably.</summary>
    public static partial class AddRemoveDiagramItemActions {
        public static void AddItem(ITransaction transaction, IDiagramItem item, IDiagramItem owner, int? index = null) {
            var items = ((DiagramItem)owner).Items;
            var diagramItem = (DiagramItem)item;
            int position = index ?? items.Count;
            Action redo = () => items.Insert(Math.Min(position, items.Count), diagramItem);
            Action undo = () => items.Remove(diagramItem);
            redo();
            transaction.AddAction(redo, undo);
        }
        public static void RemoveItem(ITransaction transaction, IDiagramItem item) {
            var diagramItem = (DiagramItem)item;
            if(diagramItem == null || diagramItem.Owner == null) return;
            var items = diagramItem.Owner.Items;
            int position = items.IndexOf(diagramItem);
            Action redo = () => items.Remove(diagramItem);
            Action undo = () => items.Insert(Math.Min(position, items.Count), diagramItem);
            redo();
            transaction.AddAction(redo, undo);
        }
    }
    public static class MoveHelper {
        /// <summary>Carries out the planned changes: deletes items, moves them into their new owners and gives them their new bounds.</summary>
        public static void DoMoveItems(IDiagramControl diagram, ITransaction transaction, ItemMoveInfo[] moves, bool updateSelection = true) {
            foreach(var move in moves) {
                var item = move.Item;
                if(move.IsDelete) {
                    AddRemoveDiagramItemActions.RemoveItem(transaction, item);
                    continue;
                }
                if(move.Owner != null && move.Owner != item.Owner) {
                    AddRemoveDiagramItemActions.RemoveItem(transaction, item);
                    AddRemoveDiagramItemActions.AddItem(transaction, item, move.Owner, move.Index);
                }
                if(move.Bounds.HasValue) {
                    Rect oldBounds = item.Bounds();
                    Rect newBounds = move.Bounds.Value.Rect;
                    item.SetBounds(newBounds);
                    transaction.AddAction(() => item.SetBounds(newBounds), () => item.SetBounds(oldBounds));
                }
            }
        }
    }
}

namespace DevExpress.Diagram.Core.Native {
    using System.ComponentModel;
    using System.Linq.Expressions;
    public static class WindowsFormsHelper {
        public static System.Windows.Media.Brush ConvertColorToBrush(System.Drawing.Color color) {
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
        }
    }
}
