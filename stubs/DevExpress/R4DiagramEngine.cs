// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: surface commands, the clone serializer, the measured layout
// pass and item helpers of the design surface), written from 002's calls. Plain bodies: the layout pass records the
// bounds written to it; the clone serializer hands back the stored items; commands act on the selection.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Utils;

namespace DevExpress.Diagram.Core {
    public enum CancelEventResult { Passed, Canceled }
    public interface IDiagramContainer : IDiagramContainerBase { }
    public sealed partial class UndoManager : ITransactionBase {
        /// <summary>Runs the action as one undoable step (merging is not kept apart here).</summary>
        public void Execute(Action<ITransaction> action, bool allowMerge) { Execute(action); }
    }
}

namespace DevExpress.Diagram.Core.Native {
    /// <summary>Either a failure (Left) or a value (Right).</summary>
    public sealed class Either<TLeft, TRight> {
        Either() { }
        public static Either<TLeft, TRight> FromLeft(TLeft left) { return new Either<TLeft, TRight> { Left = left, IsLeft = true }; }
        public static Either<TLeft, TRight> FromRight(TRight right) { return new Either<TLeft, TRight> { Right = right }; }
        public bool IsLeft { get; private set; }
        public TLeft Left { get; private set; }
        public TRight Right { get; private set; }
    }
    public static class Either {
        /// <summary>The value, or the failure thrown.</summary>
        public static TRight UnwrapException<TException, TRight>(this Either<TException, TRight> either) where TException : Exception {
            if(either.IsLeft) throw either.Left;
            return either.Right;
        }
    }
    public class UnknownItemKindException : Exception {
        public UnknownItemKindException(string kind) : base("Unknown item kind: " + kind) { }
    }
    public sealed class RootDeserializationContext { }
    /// <summary>Stores items for a later restore (undo of a delete, copies) under a key; the stored items are handed back as they are.</summary>
    public sealed class CloneSerializer {
        readonly Dictionary<string, IDiagramItem[]> stored = new Dictionary<string, IDiagramItem[]>();
        /// <summary>Stores the items and gives the key they are stored under.</summary>
        public string Serialize(IEnumerable<IDiagramItem> items) {
            string key = Guid.NewGuid().ToString("N");
            stored[key] = items.ToArray();
            return key;
        }
        public Either<UnknownItemKindException, IList<IDiagramItem>> Deserialize(string key, RootDeserializationContext context) {
            IDiagramItem[] items;
            return key != null && stored.TryGetValue(key, out items) ? Either<UnknownItemKindException, IList<IDiagramItem>>.FromRight(items)
                : Either<UnknownItemKindException, IList<IDiagramItem>>.FromLeft(new UnknownItemKindException(key ?? "null"));
        }
    }
    public static class DiagramDeletingExtensions {
        /// <summary>Asks the surface's ItemsDeleting handlers whether the items may go.</summary>
        public static CancelEventResult RaiseDeletingItems(this IDiagramControl diagram, IEnumerable<IDiagramItem> items) {
            var control = diagram as DevExpress.Xpf.Diagram.DiagramControl;
            return control != null && control.RaiseItemsDeleting(items) ? CancelEventResult.Canceled : CancelEventResult.Passed;
        }
    }
    public static class DiagramItemListExtensions {
        /// <summary>The items whose owners are not among the items.</summary>
        public static IEnumerable<T> GetParentsOnly<T>(this IEnumerable<T> source) where T : IDiagramItem { return source.GetParentsOnly(x => x); }
    }
    /// <summary>How the nested items of a list container were invalidated in a measure pass.</summary>
    public class ListMeasureInfo : IMeasureInfo {
        public ListMeasureInfo(Sides boundedCellsInvalidatedSides) { BoundedCellsInvalidatedSides = boundedCellsInvalidatedSides; }
        public Sides BoundedCellsInvalidatedSides { get; private set; }
    }
    /// <summary>The layout names 002 reaches as InteractiveLayout.X (ReportExplorerHelper.cs names the move of an item so).</summary>
    public static class InteractiveLayout {
        public sealed class ItemMoveInfo : DevExpress.Diagram.Core.Native.ItemMoveInfo {
            ItemMoveInfo(IDiagramItem item, IDiagramItem owner, Rect_Angle bounds) : base(item, owner, bounds, null, false) { }
            /// <summary>A move of the item into the owner with the given bounds.</summary>
            public static new ItemMoveInfo Move(IDiagramItem item, IDiagramItem owner, Rect_Angle bounds) { return new ItemMoveInfo(item, owner, bounds); }
            /// <summary>The move as the one-element batch the move actions take.</summary>
            public DevExpress.Diagram.Core.Native.ItemMoveInfo[] YieldToArray() { return new DevExpress.Diagram.Core.Native.ItemMoveInfo[] { this }; }
        }
    }
    public class ListArrangeHint {
        public ListArrangeHint(Sides boundedCellsInvalidatedSides) { BoundedCellsInvalidatedSides = boundedCellsInvalidatedSides; }
        public Sides BoundedCellsInvalidatedSides { get; private set; }
    }
    public static class ItemMoveDataExtensions {
        /// <summary>The bounds written for the item in this pass, or its present bounds.</summary>
        public static ItemMoveData MoveData(this IDiagramItem item, IMeasuredDiagram measuredDiagram) {
            var info = item.DesiredBoundsInfo(measuredDiagram);
            return new ItemMoveData(item, info != null ? info.DiagramBounds : item.RotatedDiagramBounds());
        }
        public static void WriteMoveData(this ItemBoundsInfo info, object adjustment, IMeasuredDiagram measuredDiagram) { ItemLayoutBehaviorHelper.WriteMoveData(info, adjustment, measuredDiagram); }
        public static Orientations StickyOrientations(this IDiagramItem item, IMeasuredDiagram measuredDiagram) {
            var diagram = measuredDiagram as DesiredDiagram;
            Orientations value;
            return diagram != null && diagram.stickyOrientations.TryGetValue(item, out value) ? value : Orientations.None;
        }
        public static void SetStickyOrientations(this IDiagramItem item, IMeasuredDiagram measuredDiagram, Orientations orientations) {
            var diagram = measuredDiagram as DesiredDiagram;
            if(diagram != null) diagram.stickyOrientations[item] = orientations;
        }
        /// <summary>The hint the measure pass left for arranging the item; the stand-in's pass leaves none.</summary>
        public static object ArrangeHint(this IDiagramItem item, IMeasuredDiagram measuredDiagram) { return null; }
        public static IMeasureInfo DesiredMeasureInfo(this IDiagramItem item, IMeasuredDiagram measuredDiagram) { return null; }
    }
    public static class ContainerLayoutBehaviorHelper {
        /// <summary>The nested item's bounds after its container moved from its present bounds to the written ones (the item keeps its place in the container).</summary>
        public static ItemBoundsInfo CalculateNestedItemAdjustedBounds(IDiagramItem container, ItemMoveData containerMoveData, Orientations stickyOrientations, Thickness padding,
            IDiagramItem nestedItem, Sides anchors, bool stretchWidth, bool stretchHeight) {
            Rect oldContainer = container.DiagramBounds();
            Rect newContainer = containerMoveData.DiagramBounds.Rect;
            Rect bounds = nestedItem.DiagramBounds();
            bounds.Offset(newContainer.X - oldContainer.X, newContainer.Y - oldContainer.Y);
            return new ItemBoundsInfo(nestedItem, new Rect_Angle(bounds, nestedItem.Angle));
        }
    }
    public static class ListLayoutBehaviorHelper {
        public static Sides GetNestedItemAnchors(IDiagramItem container, Sides invalidatedSides, IDiagramItem nestedItem) { return nestedItem.Anchors; }
        public static void WriteNestedItemsMoveData(IDiagramItem container, ItemMoveData containerMoveData, IEnumerable<ItemBoundsInfo> nestedItemsBounds, ListArrangeHint hint, IMeasuredDiagram measuredDiagram) {
            foreach(var info in nestedItemsBounds.Where(x => x != null))
                ItemLayoutBehaviorHelper.WriteMoveData(info, null, measuredDiagram);
        }
    }
    public static partial class ItemLayoutBehaviorHelper {
        /// <summary>Records the item's bounds in the pass; later reads of its desired bounds give them.</summary>
        public static void WriteMoveData(ItemBoundsInfo info, object adjustment, IMeasuredDiagram measuredDiagram) {
            var diagram = measuredDiagram as DesiredDiagram;
            if(diagram != null && info != null) diagram.written[info.Item] = info;
        }
    }
    public static class IDiagramItemPlatformExtensions {
        public static DevExpress.Xpf.Diagram.DiagramItem ToPlatformItem(this IDiagramItem item) { return (DevExpress.Xpf.Diagram.DiagramItem)item; }
    }
}

namespace DevExpress.Diagram.Core.InteractiveLayout {
    public partial class DesiredDiagram {
        internal readonly Dictionary<IDiagramItem, ItemBoundsInfo> written = new Dictionary<IDiagramItem, ItemBoundsInfo>();
        internal readonly Dictionary<IDiagramItem, Orientations> stickyOrientations = new Dictionary<IDiagramItem, Orientations>();
    }
}

namespace DevExpress.Xpf.Diagram {
    /// <summary>The surface's commands: each diagram command key has its command here.</summary>
    public sealed partial class DiagramCommands {
        sealed class Command : DevExpress.Mvvm.IDelegateCommand {
            readonly Action<object> execute;
            readonly Func<object, bool> canExecute;
            public Command(Action<object> execute, Func<object, bool> canExecute) { this.execute = execute; this.canExecute = canExecute; }
            public event EventHandler CanExecuteChanged { add { CommandManager.RequerySuggested += value; } remove { CommandManager.RequerySuggested -= value; } }
            public bool CanExecute(object parameter) { return canExecute(parameter); }
            public void Execute(object parameter) { if(CanExecute(parameter)) execute(parameter); }
            public void RaiseCanExecuteChanged() { CommandManager.InvalidateRequerySuggested(); }
        }
        readonly DiagramControl diagram;
        readonly Dictionary<DiagramCommandBase, DevExpress.Mvvm.IDelegateCommand> commands = new Dictionary<DiagramCommandBase, DevExpress.Mvvm.IDelegateCommand>();
        internal DiagramCommands(DiagramControl diagram) {
            this.diagram = diagram;
            Func<object, bool> hasSelection = _ => diagram.SelectedItems.Count > 0;
            var cancel = new Command(_ => diagram.ClearSelection(), hasSelection);
            var moveSelection = new Command(p => Move((Direction)p), p => p is Direction && diagram.SelectedItems.Any(x => x.CanMove));
            Cancel = cancel;
            MoveSelection = moveSelection;
            MoveSelectionNoSnap = MoveSelection;
            commands[DiagramCommandsBase.CancelCommand] = cancel;
            commands[DiagramCommandsBase.MoveSelectionCommand] = moveSelection;
            commands[DiagramCommandsBase.MoveSelectionNoSnapCommand] = moveSelection;
            commands[DiagramCommandsBase.UndoCommand] = new Command(_ => diagram.UndoManager.Undo(), _ => diagram.UndoManager.CanUndo);
            commands[DiagramCommandsBase.RedoCommand] = new Command(_ => diagram.UndoManager.Redo(), _ => diagram.UndoManager.CanRedo);
            commands[DiagramCommandsBase.SelectAllCommand] = new Command(_ => diagram.SelectItems(((IDiagramControl)diagram).Items().Where(x => x.CanSelect)), _ => diagram.RootItem != null);
            commands[DiagramCommandsBase.DeleteCommand] = new Command(_ => {
                var items = diagram.SelectedItems.Where(x => x.CanDelete).Cast<IDiagramItem>().GetParentsOnly().ToArray();
                if(((IDiagramControl)diagram).RaiseDeletingItems(items) == CancelEventResult.Passed)
                    diagram.UndoManager.Execute(t => MoveHelper.DoMoveItems(diagram, t, items.Select(ItemMoveInfo.Delete).ToArray(), false));
            }, _ => diagram.SelectedItems.Any(x => x.CanDelete));
        }
        /// <summary>Moves the selected items one unit (the grid step when there is one) in the direction, as one undoable step.</summary>
        void Move(Direction direction) {
            double step = diagram.GridSize.HasValue ? diagram.GridSize.Value.Width : 1;
            var offset = direction == Direction.Left ? new Vector(-step, 0) : direction == Direction.Right ? new Vector(step, 0) : direction == Direction.Up ? new Vector(0, -step) : new Vector(0, step);
            var moves = diagram.SelectedItems.Where(x => x.CanMove).Cast<IDiagramItem>().Select(x => ItemMoveInfo.Move(x, x.Owner, new Rect_Angle(Rect.Offset(x.Bounds(), offset), x.Angle))).ToArray();
            SelectionActions.ExecuteDoMoveItems(diagram, moves, true);
        }
        public ICommand Cancel { get; private set; }
        public ICommand MoveSelection { get; private set; }
        public ICommand MoveSelectionNoSnap { get; private set; }
        public DevExpress.Mvvm.IDelegateCommand FindCommand(DiagramCommandBase command) { DevExpress.Mvvm.IDelegateCommand result; return commands.TryGetValue(command, out result) ? result : null; }
        public bool CanExecute(DiagramCommandBase command, object parameter = null) { var found = FindCommand(command); return found != null && found.CanExecute(parameter); }
        public void Execute(DiagramCommandBase command, object parameter = null) { var found = FindCommand(command); if(found != null) found.Execute(parameter); }
    }
    public partial class DiagramControl {
        /// <summary>The part of the surface shown (in surface units), or null while the control has no size.</summary>
        public Rect? GetViewPortDiagramBounds() { return ActualWidth > 0 && ActualHeight > 0 ? new Rect(0, 0, ActualWidth / ZoomFactor, ActualHeight / ZoomFactor) : (Rect?)null; }
        DiagramCommands commands;
        public DiagramCommands Commands { get { return commands ?? (commands = new DiagramCommands(this)); } }
        /// <summary>The selected items seen as one object (the tools' model); null while nothing is selected.</summary>
        public SelectionToolsModel<IDiagramItem> SelectionToolsModel { get { return SelectedItems.Count == 0 ? null : new SelectionToolsModel<IDiagramItem>(SelectedItems.Cast<IDiagramItem>()); } }
        public void SelectItems(IEnumerable<IDiagramItem> items, ModifySelectionMode mode) {
            SelectItems(mode == ModifySelectionMode.ReplaceSelection ? items : SelectedItems.Cast<IDiagramItem>().Concat(items).Distinct().ToArray());
        }
        public Size? GridSize { get; set; }
        public bool SnapToGrid { get; set; }
        public bool SnapToItems { get; set; }
        /// <summary>Raised before selected items are deleted; a handler that sets Cancel keeps them.</summary>
        public event EventHandler<CancelEventArgs> ItemsDeleting;
        internal bool RaiseItemsDeleting(IEnumerable<IDiagramItem> items) {
            var args = new CancelEventArgs();
            var handler = ItemsDeleting;
            if(handler != null) handler(this, args);
            return args.Cancel;
        }
        /// <summary>The undo step that moves run inside when they are made through the diagram (none: each move is its own step).</summary>
        public TransactionWithContext UndoManagerTransaction() { return null; }
        public void ExecuteDoMoveItems(ItemMoveInfo[] moves, bool updateSelection, object snapInfo, bool allowMerge, TransactionWithContext rootTransaction, object restoreSelection, bool forceRouting, object routingInfo) {
            SelectionActions.ExecuteDoMoveItems(this, moves, updateSelection, snapInfo, allowMerge, rootTransaction, restoreSelection, forceRouting, routingInfo);
        }
    }
    public partial class DiagramController {
        /// <summary>The page's bounds on the surface: the root item's bounds.</summary>
        public Rect ActualPageBounds { get { return Diagram.RootItem == null ? Rect.Empty : ((IDiagramItem)Diagram.RootItem).DiagramBounds(); } }
        public CloneSerializer CloneSerializer { get; } = new CloneSerializer();
        int liveLayoutLocks;
        /// <summary>Whether items re-layout as they change (off while a batch of changes runs).</summary>
        public bool IsLiveLayoutEnabled { get { return liveLayoutLocks == 0; } }
        public void DoWithDisabledLiveLayoutIfNotDisabledAlready(Action action) {
            liveLayoutLocks++;
            try { action(); } finally { liveLayoutLocks--; }
        }
        /// <summary>Tells the selection listeners that the selection changed.</summary>
        public void OnSelectionChanged() { Diagram.RaiseSelectionChanged(); }
    }
    public partial class DiagramControl {
        internal void RaiseSelectionChanged() { OnSelectionChanged(new DiagramSelectionChangedEventArgs()); }
    }
    public partial class DiagramItemController {
        /// <summary>The topmost owner of the item (the surface's root while the item is on it).</summary>
        protected IDiagramItem RootItem { get { return ((IDiagramItem)Item).GetParentsIncludingSelf().Last(); } }
    }
    public partial class DiagramItem {
        /// <summary>The item that holds this one.</summary>
        public DiagramItem ParentItem { get { return Owner; } }
        /// <summary>Has the item's owner lay its items out again.</summary>
        public void NotifyLayoutChanged() {
            if(Owner != null) Owner.Controller.ChildChanged(this, ItemChangedKind.BoundsInvalidated);
            Controller.UpdateLayoutIfNeeded();
        }
        /// <summary>The item's index in its owner's items, or -1 without an owner.</summary>
        public int GetIndexInOwnerCollection() { return Owner == null ? -1 : Owner.Items.IndexOf(this); }
    }
    public partial class DiagramControlWithRenderLayer {
        public static readonly DependencyProperty RendererProperty = DependencyProperty.RegisterAttached("Renderer", typeof(object), typeof(DiagramControlWithRenderLayer), new PropertyMetadata(null));
        /// <summary>Gives an item the renderer that draws it on the render layer.</summary>
        public static void SetRenderer(DependencyObject d, object renderer) { d.SetValue(RendererProperty, renderer); }
        public static object GetRenderer(DependencyObject d) { return d.GetValue(RendererProperty); }
    }
}

namespace DevExpress.Diagram.Core.InteractiveLayout.Native {
    // In the layout namespace, so only the layout behaviors that read measure infos see it.
    public static class ListMeasureInfoExtensions {
        /// <summary>The value read from the measure info, or the fallback when the pass left none.</summary>
        public static TResult Return<TResult>(this ListMeasureInfo info, Func<ListMeasureInfo, TResult> evaluator, Func<TResult> fallback) { return info == null ? fallback() : evaluator(info); }
    }
}
