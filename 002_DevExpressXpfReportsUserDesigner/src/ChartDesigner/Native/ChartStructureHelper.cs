/*
 * Extension helpers for the chart structure tree. One searches a node forest for the node that
 * wraps a given component. The other removes a collection item's node by editing the parent
 * collection's diagram-item model inside a begin/commit pair and keeping the diagram selection on
 * the chart item.
 */
using System.Collections.Generic;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	static class ChartStructureHelper {
		/// <summary>
		/// Depth-first, first match wins. Each root delegates to its own FindNodeByComponent, and
		/// null is returned when no root finds the component; a null component throws.
		/// </summary>
		internal static ChartElementNodeBase FindNodeByComponent(this IEnumerable<ChartElementNodeBase> nodes, object component) {
			Guard.ArgumentNotNull(component, "component");
			foreach(var node in nodes) {
				var targetNode = node.FindNodeByComponent(component);
				if(targetNode != null)
					return targetNode;
			}
			return null;
		}
		internal static void RemoveCollectionItemNode(ChartElementNodeBase node) {
			var xrDiagramItem = node.ChartDiagramItem;
			var diagram = xrDiagramItem.GetDiagram();
			diagram.SelectItem(xrDiagramItem);
			// The parent must implement IChartCollectionNode, and its collection must be this
			// CollectionModel type; otherwise the casts throw.
			var collection = ((IChartCollectionNode)node.Parent).GetEditableCollection();
			var collectionModel = (CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>)collection;
			var editor = DiagramCollectionEditorHelper.BeginEdit(collectionModel);
			var diagramItem = node.GetDiagramItem();
			var models = editor.Model;
			// The node gets a chance to adjust the models before its entries are taken out.
			node.BeforeRemove(models);
			// Walks backwards so RemoveAt does not shift the indices still to be visited; every
			// entry wrapping the node's diagram item is removed, not just the first.
			for(var i = models.Count - 1; i >= 0; i--) {
				if(models[i].GetUnderlyingItem() == diagramItem)
					models.RemoveAt(i);
			}
			editor.Commit();
			// Selecting again after the commit keeps the chart item selected once the collection
			// has changed.
			diagram.SelectItem(xrDiagramItem);
		}
	}
}
