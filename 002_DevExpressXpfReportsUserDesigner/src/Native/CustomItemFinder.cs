/*
 * Item finders for diagram items. One re-runs a stored diagram finder and returns the report
 * object behind the found item; the other always yields null.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ComponentItemFinder<T> : IItemFinder<T> {
        readonly DiagramItemFinder diagramFinder;

        public ComponentItemFinder(XRDiagramItem diagramItem) {
            Guard.ArgumentNotNull(diagramItem, "diagramItem");
            diagramFinder = diagramItem.GetFinder();
        }
        /// <summary>
        /// The lookup runs again on every call. The cast to T throws if the found item's XRObject
        /// is of another type.
        /// </summary>
        public T FindItem() {
            var diagramItem = (IXRDiagramItem)diagramFinder.FindItem();
            return (T)diagramItem.XRObject;
        }
    }
    public class NullItemFinder<T> : IItemFinder<T> where T : class {
        public T FindItem() {
            return default(T);
        }
    }
}
