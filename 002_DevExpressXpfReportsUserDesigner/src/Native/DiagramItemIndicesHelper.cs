/*
 * Saves and restores the index maps of mapped containers in a diagram item tree, keyed by each
 * container's finder path. Store walks the tree depth-first and records each mapped list's Map.
 * Restore walks it again, assigns back every map whose path is found, then resets that container's
 * collection. Both build paths with the same selector, so a stored path matches only where the
 * tree gives the same path on restore.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using System.Collections.Generic;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class DiagramItemIndicesHelper {
		internal static IDictionary<DiagramItemFinderPath, IList<int>> Store(IDiagramItem item) {
			Dictionary<DiagramItemFinderPath, IList<int>> indexMap = new Dictionary<DiagramItemFinderPath, IList<int>>();
			Store(item, item, indexMap);
			return indexMap;
		}
		static void Store(IDiagramItem rootItem, IDiagramItem item, IDictionary<DiagramItemFinderPath, IList<int>> indexMap) {
			IMappedContainer mappedContainerItem = item as IMappedContainer;
			if(mappedContainerItem != null) {
				// The selector maps only the root item to 0 and every other item to null.
				DiagramItemFinderPath path = DiagramItemFinderPath.Create(item, x => x == rootItem ? 0 : (int?)null);
				// A path already recorded returns early, which also skips this container's nested
				// items. The first container seen with a given path wins.
				if(indexMap.ContainsKey(path))
					return;
				// A container with no mapped list is not recorded, but its nested items are still
				// visited.
				if(mappedContainerItem.MappedList != null)
					indexMap.Add(path, mappedContainerItem.MappedList.Map);
			}
			foreach(IDiagramItem unmappedItem in item.NestedItems)
				Store(rootItem, unmappedItem, indexMap);
		}
		internal static void Restore(IDiagramItem item, IDictionary<DiagramItemFinderPath, IList<int>> indexMap) {
			Restore(item, item, indexMap);
		}
		static void Restore(IDiagramItem rootItem, IDiagramItem item, IDictionary<DiagramItemFinderPath, IList<int>> indexMap) {
			IMappedContainer mappedContainerItem = item as IMappedContainer;
			if(mappedContainerItem != null) {
				DiagramItemFinderPath path = DiagramItemFinderPath.Create(item, x => x == rootItem ? 0 : (int?)null);
				IList<int> indexItem;
				if(indexMap.TryGetValue(path, out indexItem)) {
					// The stored list object itself is assigned back, and the collection is reset
					// only after the map is replaced.
					mappedContainerItem.MappedList.Map = indexItem;
					mappedContainerItem.Collection.Reset();
				}
			}
			foreach(IDiagramItem unmappedItem in item.NestedItems)
				Restore(rootItem, unmappedItem, indexMap);
		}
	}
}
