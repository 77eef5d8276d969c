/*
 * Gives the diagram a selection handler that widens a selection holding row-spanning table cells
 * to every cell in their spanning groups, followed by the selected non-spanning cells. With no
 * row-spanning cell selected, the diagram's selection passes through unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class TableCellSelectionLayer : ISelectionLayer {
		public ISelectionLayerHandler CreateSelectionHandler(IDiagramControl diagram) {
			var selectedItemsFunc = new System.Func<IDiagramControl, IEnumerable<IDiagramItem>>(d => {
				XRDiagramControl xrDiagram = (XRDiagramControl)d;
				// Only table cell items among the selected items are considered.
				var selectedItems = d.SelectedItems.OfType<XRTableCellDiagramItem>().Where(x => x.IsRowSpanningCell) ;
				if(!selectedItems.Any())
					return d.SelectedItems;
				var result = new List<IDiagramItem>();
				// When spanning cells are selected, selected items that are not table cells are
				// left out of the result.
				result.AddRange(selectedItems.GetAllSpanningCellsInGroups(true).ToList());
				var selectedRegularCells = diagram.SelectedItems.OfType<XRTableCellDiagramItem>().Where(x => !x.IsRowSpanningCell);
				return result.Concat(selectedRegularCells);
			});
			return new DefaultSelectionLayerHandler(diagram, selectedItemsFunc);
		}
	}
}
