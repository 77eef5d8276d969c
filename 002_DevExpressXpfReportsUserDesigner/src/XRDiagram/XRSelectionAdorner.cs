/*
 * Selection adorners for the report designer that tell IXRAdorner whether their item sits in a
 * vertical band. XRSelectionAdorner covers the whole selection. When built with a diagram, it
 * takes its vertical-band flag from the first selected item, and on each update it marks itself as
 * a cells adorner if any selected item is a table cell. XRSelectionPartAdorner computes the
 * vertical-band flag for its single item.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System.Linq;
    using System.Windows;
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Diagram;
    using ResizeMode = DevExpress.Diagram.Core.ResizeMode;
    public class XRSelectionAdorner : SelectionAdorner, IXRAdorner {
        public static readonly DependencyProperty IsCellsAdornerProperty;
        bool isInVerticalBand;
        readonly DiagramControl diagram;
        static XRSelectionAdorner() {
            DependencyPropertyRegistrator<XRSelectionAdorner>.New()
                .Register(d => d.IsCellsAdorner, out IsCellsAdornerProperty, false)
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Without a diagram the field stays null, so UpdateCore skips the cells check and
        /// IsInVerticalBand stays false, but IXRAdorner.DiagramItem needs the diagram overload.
        /// </summary>
        public XRSelectionAdorner(DefaultSelectionLayerHandler selectionHandler, double? multipleSelectionMargin)
            : base(selectionHandler, multipleSelectionMargin) { }
        public XRSelectionAdorner(DefaultSelectionLayerHandler selectionHandler, double? multipleSelectionMargin, DiagramControl diagram)
            : this(selectionHandler, multipleSelectionMargin) {
            this.diagram = diagram;
            // First throws on an empty selection, so this overload needs at least one selected
            // item. The flag is computed once here and not refreshed when the selection changes.
            isInVerticalBand = VerticalBandExtensions.IsInVerticalBand(diagram.SelectedItems.First());
        }
        public bool IsCellsAdorner {
            get { return (bool)GetValue(IsCellsAdornerProperty); }
            set { SetValue(IsCellsAdornerProperty, value); }
        }
        bool IXRAdorner.IsInVerticalBand { get { return isInVerticalBand; } }
        DiagramItem IXRAdorner.DiagramItem { get { return diagram.SelectedItems.First(); } }
        internal override void UpdateCore(bool canResize, bool canRotate, ResizeMode[] modes) {
            base.UpdateCore(canResize, canRotate, modes);
            // Recomputed after the base update, so the flag follows the current selection, while
            // the vertical-band flag does not.
            if(diagram != null) {
                IsCellsAdorner = diagram.SelectedItems.Any(x => x is XRTableCellDiagramItem);
            }
        }
    }
    class XRSelectionPartAdorner : SelectionPartAdorner, IXRAdorner {
        bool isInVerticalBand;
        readonly DiagramItem item;
        /// <summary>
        /// The item must be a DiagramItem, otherwise the cast throws. Its vertical-band flag is
        /// fixed at construction.
        /// </summary>
        public XRSelectionPartAdorner(IDiagramItem item, bool isPrimarySelection) : base(item, isPrimarySelection) {
            this.item = (DiagramItem)item;
            isInVerticalBand = VerticalBandExtensions.IsInVerticalBand(this.item);
        }
        bool IXRAdorner.IsInVerticalBand { get { return isInVerticalBand; } }
        DiagramItem IXRAdorner.DiagramItem { get { return item; } }
    }
}
