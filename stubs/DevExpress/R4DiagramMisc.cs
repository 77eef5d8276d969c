// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: small helpers of the design surface: geometry and sequence
// extensions, the pointer drag of an item, adorner layers, undo state), written from 002's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Diagram.Core.Native {
    public static class DiagramGeometryExtensions {
        public static Point GetCenter(this Rect rect) { return MathHelper.GetCenter(rect); }
        /// <summary>Whether the pointer moved from start far enough (the system drag distance) to start a drag.</summary>
        public static bool IsDragGesture(this Point point, Point start) {
            return Math.Abs(point.X - start.X) >= SystemParameters.MinimumHorizontalDragDistance || Math.Abs(point.Y - start.Y) >= SystemParameters.MinimumVerticalDragDistance;
        }
        public static int IndexOf<T>(this IEnumerable<T> source, T item) {
            int index = 0;
            foreach(var current in source) {
                if(Equals(current, item)) return index;
                index++;
            }
            return -1;
        }
        public static Option<T> AsOption<T>(this T value) { return value == null ? Option<T>.Empty : new Option<T>(value); }
        /// <summary>The owners of the item, the nearest first.</summary>
        public static IEnumerable<IDiagramItem> GetParents(this IDiagramItem item) { return item.GetParentsIncludingSelf().Skip(1); }
    }
    /// <summary>What a properties provider reads the properties on: the component of each root object.</summary>
    public sealed class PropertiesProviderContext<TRoot, TComponent> {
        readonly Func<TRoot, TComponent> getComponent;
        public PropertiesProviderContext(Func<TRoot, TComponent> getComponent) { this.getComponent = getComponent; }
        public TComponent GetComponent(TRoot root) { return getComponent(root); }
    }
    public partial class PropertiesProvider<TRoot, TCollection> {
        public PropertiesProvider(TRoot mainComponent, IEnumerable<TRoot> components, Func<TRoot, TCollection> getComponent, PropertyDescriptorCollection properties)
            : this(mainComponent, properties) { Components = components.ToArray(); Context = new PropertiesProviderContext<TRoot, TCollection>(getComponent); }
        public IEnumerable<TRoot> Components { get; private set; }
        public PropertiesProviderContext<TRoot, TCollection> Context { get; private set; }
    }
    public partial class DiagramItemInputElement {
        /// <summary>What a click on the item (a release without a drag) does: selects the item.</summary>
        public MouseUpHandler GetMouseUpHandler(IMouseButtonArgs mouseArgs) {
            return (diagram, args) => { var control = diagram as DevExpress.Xpf.Diagram.DiagramControl; if(control != null && Item.CanSelect) control.SelectItem(Item); };
        }
        /// <summary>The drag the item starts outside the surface (data drag and drop); none here.</summary>
        public Action StartDrag(IDiagramControl diagram, IMouseArgs mouseArgs, Point startPosition, MouseButtonKind button) { return null; }
        /// <summary>A drag that moves the item with the pointer; null for an item that cannot move.</summary>
        public InputState StartPointerDrag(IDiagramControl diagram, IMouseArgs mouseArgs, Point startPosition, MouseButtonKind button) {
            return Item.CanMove ? new MoveItemState(diagram, Item, startPosition, button) : null;
        }
        /// <summary>While the button is down the item follows the pointer; on release its move is one undoable step.</summary>
        sealed class MoveItemState : MouseActiveInputState {
            readonly IDiagramItem item;
            readonly Point start;
            readonly Rect startBounds;
            public MoveItemState(IDiagramControl diagram, IDiagramItem item, Point start, MouseButtonKind button) : base(diagram, new DiagramCursor(), button) {
                this.item = item; this.start = start; startBounds = item.Bounds();
            }
            Rect Moved(Point position) { var bounds = startBounds; bounds.Offset(position.X - start.X, position.Y - start.Y); return bounds; }
            protected override InputResult MouseMove(IMouseArgs mouseArgs) { item.SetBounds(Moved(mouseArgs.Position)); return this.AsHandled(); }
            protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
                Rect bounds = Moved(mouseArgs.Position);
                item.SetBounds(startBounds);
                SelectionActions.ExecuteDoMoveItems(Diagram, new[] { ItemMoveInfo.Move(item, item.Owner, new Rect_Angle(bounds, item.Angle)) }, true);
                return Escape(mouseArgs);
            }
        }
    }
}

namespace DevExpress.Xpf.Diagram {
    public partial class DiagramControl {
        internal readonly List<AdornerLayer> adornerLayers = new List<AdornerLayer>();
        /// <summary>The adorner layers made for the surface.</summary>
        public IEnumerable<AdornerLayer> GetAdornerLayers() { return adornerLayers; }
        /// <summary>Whether edits go to the items at once (as they are typed) rather than when an editor closes.</summary>
        public bool Immediate { get; set; }
        public bool CanUndo { get { return UndoManager.CanUndo; } }
        public bool CanRedo { get { return UndoManager.CanRedo; } }
    }
}

namespace DevExpress.Xpf.Diagram {
    /// <summary>The surface's context menu: a popup menu whose items are the given actions, read when the menu is made.</summary>
    public class DiagramMenu : DevExpress.Xpf.Bars.PopupMenu {
        public DiagramMenu(Func<IEnumerable<DevExpress.Xpf.Bars.IBarManagerControllerAction>> getActions) {
            foreach(var action in getActions()) Items.Add(action);
        }
    }
}
