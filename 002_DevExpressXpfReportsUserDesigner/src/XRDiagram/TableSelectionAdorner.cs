/*
 * Selection adorner that hands input to the table item's own input element in selection mode; the
 * wrapped item must be an XRTableDiagramItem.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class TableSelectionAdorner : ContainerSelectionAdornerBase {
		public TableSelectionAdorner(DiagramItem diagramItem)
			: base(diagramItem) {
		}
		protected override IInputElement CreateInputElement() {
			return new XRTableDiagramItem.TableDiagramItemInputElement((XRTableDiagramItem)DiagramItem, ItemInputElementKind.Selection);
		}
	}
}
