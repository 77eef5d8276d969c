// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: resize gestures, tool commands and selection refresh of the
// design surface), written from 002's calls. A resize preview moves its adorner with the mouse and applies the size on release.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Diagram.Core.Native {
    public static class AdornerPreviewExtensions {
        /// <summary>The adorner as a preview that a gesture reshapes (the same adorner here).</summary>
        public static IAdorner AsNew(this IAdorner adorner) { return adorner; }
    }
    /// <summary>An item being resized with the adorner that previews its new bounds.</summary>
    public sealed class SizeInfo {
        SizeInfo(IAdorner adorner, IDiagramItem item, ResizeMode mode) { Adorner = adorner; Item = item; Mode = mode; StartBounds = adorner.Bounds; }
        public static SizeInfo Create(IAdorner adorner, IDiagramItem item, ResizeMode mode, IDiagramControl diagram) { return new SizeInfo(adorner, item, mode); }
        public IAdorner Adorner { get; private set; }
        public IDiagramItem Item { get; private set; }
        public ResizeMode Mode { get; private set; }
        public Rect StartBounds { get; private set; }
    }
    public static class ResizeState {
        public static InputState CreateResizePreviewState(IDiagramControl diagram, ResizeMode mode, IMouseButtonArgs mouseArgs, SizeInfo[] sizes,
            Func<object, SnapInfo> getSnapInfo, MouseButtonKind button, Action onFinished, double minSize) {
            return new ResizePreviewState(diagram, mode, mouseArgs.Position, sizes, button, onFinished, minSize);
        }
        /// <summary>While the button is down the previews grow by the mouse offset (width for Right, height for Bottom, both otherwise); on release the items take the previews' sizes as one undoable step.</summary>
        sealed class ResizePreviewState : MouseActiveInputState {
            readonly ResizeMode mode;
            readonly Point start;
            readonly SizeInfo[] sizes;
            readonly Action onFinished;
            readonly double minSize;
            public ResizePreviewState(IDiagramControl diagram, ResizeMode mode, Point start, SizeInfo[] sizes, MouseButtonKind button, Action onFinished, double minSize)
                : base(diagram, new DiagramCursor(), button) { this.mode = mode; this.start = start; this.sizes = sizes; this.onFinished = onFinished; this.minSize = minSize; }
            Rect Resize(Rect bounds, Point position) {
                double dx = mode == ResizeMode.Bottom || mode == ResizeMode.VerticalOnly ? 0 : position.X - start.X;
                double dy = mode == ResizeMode.Right || mode == ResizeMode.Horizontal ? 0 : position.Y - start.Y;
                return new Rect(bounds.Location, new Size(Math.Max(minSize, bounds.Width + dx), Math.Max(minSize, bounds.Height + dy)));
            }
            protected override InputResult MouseMove(IMouseArgs mouseArgs) {
                foreach(var size in sizes) size.Adorner.Bounds = Resize(size.StartBounds, mouseArgs.Position);
                return this.AsHandled();
            }
            protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
                var moves = sizes.Select(x => ItemMoveInfo.Resize(x.Item, x.Item.Owner, new Rect_Angle(new Rect(x.Item.Position, Resize(x.StartBounds, mouseArgs.Position).Size), x.Item.Angle))).ToArray();
                SelectionActions.ExecuteDoMoveItems(Diagram, moves, true);
                if(onFinished != null) onFinished();
                return Escape(mouseArgs);
            }
        }
    }
    public static class PropertiesProviderActions {
        /// <summary>Runs the action on the properties' objects as one step.</summary>
        public static void ExecuteTransactionAction(this IPropertiesProvider provider, Action<DevExpress.Utils.ITransaction> action) { action(new Transaction()); }
    }
    public static class SelectionModelExtensions {
        public static SelectionModel<T> Do<T>(this SelectionModel<T> model, Action<SelectionModel<T>> action) { if(model != null) action(model); return model; }
    }
    public static class DiagramSelectionExtensions {
        public static DevExpress.Xpf.Diagram.DiagramSelectionController Selection(this DevExpress.Xpf.Diagram.DiagramControl diagram) { return diagram.Controller.Selection; }
    }
}

namespace DevExpress.Xpf.Diagram {
    public sealed partial class DiagramSelectionController {
        /// <summary>Drops from the selection the items that left the surface.</summary>
        public void UpdateSelectedItems() {
            var kept = diagram.SelectedItems.Where(x => ((IDiagramItem)x).IsInDiagram()).Cast<IDiagramItem>().ToArray();
            if(kept.Length != diagram.SelectedItems.Count) diagram.SelectItems(kept);
        }
        /// <summary>Has the selection frames drawn again.</summary>
        public void UpdateSelectionAdorners() { diagram.InvalidateVisual(); }
    }
    public partial class DiagramControl {
        /// <summary>The tool the next gesture on the surface uses.</summary>
        public DiagramTool ActiveTool { get; set; }
    }
    public sealed partial class DiagramCommands {
        ICommand Create(Action<object> execute, Func<object, bool> canExecute) { return new Command(execute, canExecute); }
        ICommand undo, redo, useTool, startDragTool;
        public ICommand Undo { get { return undo ?? (undo = FindCommand(DiagramCommandsBase.UndoCommand)); } }
        public ICommand Redo { get { return redo ?? (redo = FindCommand(DiagramCommandsBase.RedoCommand)); } }
        /// <summary>Runs the tool's action on the surface at once (a double click on a tool).</summary>
        public ICommand UseTool { get { return useTool ?? (useTool = Create(p => ((DiagramTool)p).DefaultAction(diagram), p => p is DiagramTool)); } }
        /// <summary>Makes the tool the one a drag onto the surface uses.</summary>
        public ICommand StartDragTool { get { return startDragTool ?? (startDragTool = Create(p => diagram.ActiveTool = (DiagramTool)p, p => p is DiagramTool)); } }
        public ICommand StartDragToolAlternate { get { return StartDragTool; } }
    }
}
