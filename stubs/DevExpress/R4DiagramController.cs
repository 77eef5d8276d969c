// Stand-in for DevExpress (Xpf.Diagram: the surface controller's area selection), written from 002's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Diagram.Core.Native {
    public static class DiagramItemIterationExtensions {
        /// <summary>Visits the nested items, outer items first; the items of a nested item that visit returns true for are skipped.</summary>
        public static void IterateChildren(this IDiagramItem item, Func<IDiagramItem, bool> visit) {
            foreach(var child in item.NestedItems.ToArray())
                if(!visit(child))
                    child.IterateChildren(visit);
        }
    }
}

namespace DevExpress.Xpf.Diagram {
    /// <summary>Changes the surface's selection.</summary>
    public sealed partial class DiagramSelectionController {
        readonly DiagramControl diagram;
        internal DiagramSelectionController(DiagramControl diagram) { this.diagram = diagram; }
        /// <summary>Selects the items an area drag covered: instead of the selection (ReplaceSelection) or added to it (New).</summary>
        public void SelectItemsArea(IList<IDiagramItem> items, ModifySelectionMode mode) {
            var selection = mode == ModifySelectionMode.ReplaceSelection ? items : diagram.SelectedItems.Cast<IDiagramItem>().Concat(items).Distinct();
            diagram.SelectItems(selection.ToArray());
        }
    }
    public partial class DiagramController {
        /// <summary>The zoom factor after a mouse wheel turn of delta (120 a notch): 10% more or less a notch.</summary>
        internal virtual double ModifyZoomFactor(int delta) { return Diagram.ZoomFactor * Math.Pow(1.1, delta / 120.0); }
        public DiagramItem RootItem { get { return Diagram.RootItem; } }
        public DiagramSelectionController Selection { get { return new DiagramSelectionController(Diagram); } }
        internal bool AllowSelectItemInArea(IDiagramItem item) { return item.CanSelect; }
        /// <summary>An area drag selects the items that lie wholly inside it.</summary>
        internal bool ShouldSelectItem(IDiagramItem item, Rect area) { return area.Contains(item.DiagramBounds()); }
        internal virtual void SelectItemAreaCore(Point startPosition, Point endPosition, ModifySelectionMode modifySelectionMode) {
            Rect area = MathHelper.RectFromPoints(startPosition, endPosition);
            var items = new List<IDiagramItem>();
            ((IDiagramItem)RootItem).IterateChildren(item => {
                bool selected = AllowSelectItemInArea(item) && ShouldSelectItem(item, area);
                if(selected) items.Add(item);
                return selected;
            });
            Selection.SelectItemsArea(items, modifySelectionMode);
        }
    }
    public partial class DiagramControl {
        /// <summary>Ctrl + mouse wheel zooms the surface.</summary>
        protected override void OnPreviewMouseWheel(System.Windows.Input.MouseWheelEventArgs e) {
            base.OnPreviewMouseWheel(e);
            if(e.Handled || (System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == 0) return;
            ZoomFactor = Controller.ModifyZoomFactor(e.Delta);
            e.Handled = true;
        }
    }
}
