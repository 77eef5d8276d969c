/*
 * Removes a set of diagram items from a report model inside a single undo manager transaction, so
 * the whole deletion is one undoable step.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Collections.Generic;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Utils;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public static class DeleteComponentsHelper {
		public static void DeleteComponents(XtraReportDiagramItem reportModel, IEnumerable<DiagramItem> itemsToDelete, IAddRemoveActions actions) {
			// The finder walks the item tree through each item's NestedItems and is handed to
			// RemoveItem to locate items.
			CompositeFinder<IDiagramItem, IList<IDiagramItem>> listFinder = new CompositeFinder<IDiagramItem, IList<IDiagramItem>>(
				reportModel.GetFinder(), (x) => x.NestedItems);
			reportModel.Diagram.UndoManager.Execute(transaction => {
				foreach(DiagramItem item in itemsToDelete) {
					// Each item's position is looked up in the report model's Items immediately
					// before it is removed.
					int index = reportModel.Items.IndexOf(item);
					actions.RemoveItem(transaction, listFinder, index);
				}
			}, true);
		}
	}
}
