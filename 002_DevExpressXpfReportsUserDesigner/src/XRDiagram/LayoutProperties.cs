/*
 * Base for per-item layout property objects: it requires a non-null diagram item and routes the
 * ILayoutProperties DPI update to the subclass's UpdateDpi override.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Printing.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public abstract class LayoutProperties<TDiagramItem> : DependencyObject, ILayoutProperties where TDiagramItem : DiagramItem {
        protected abstract void UpdateDpi(float oldDpi, float newDpi);
        protected TDiagramItem Item { get; private set; }
        protected LayoutProperties(TDiagramItem item) {
            Guard.ArgumentNotNull(item, "item");
            Item = item;
        }
        /// <summary>
        /// The explicit implementation keeps UpdateDpi off the public surface, so callers reach it
        /// only through the interface.
        /// </summary>
        void ILayoutProperties.UpdateDpi(float oldDpi, float newDpi) {
            UpdateDpi(oldDpi, newDpi);
        }
    }
}
