using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    /// <summary>
    /// The object an editor's selection stands for: the single selected item, or the report object
    /// of the single selected report item; default when the selection holds none or several.
    /// </summary>
    public static class SelectionModelHelper<TBase, TItem> {
        public static TItem GetUnderlyingItem(IMultiModel model) {
            var selection = model as SelectionModel<TBase>;
            if(selection == null || selection.Items.Count() != 1)
                return default(TItem);
            object item = selection.Items.Single();
            if(item is TItem)
                return (TItem)item;
            var xrItem = item as IXRDiagramItem;
            return xrItem != null && xrItem.XRObject is TItem ? (TItem)xrItem.XRObject : default(TItem);
        }
    }
}
