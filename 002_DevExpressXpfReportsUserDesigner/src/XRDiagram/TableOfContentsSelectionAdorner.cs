/*
 * Selection adorner that routes input through the table-of-contents item's own input element in
 * selection mode; the wrapped item must be an XRTableOfContentsDiagramItem or the cast throws.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class TableOfContentsSelectionAdorner : ContainerSelectionAdornerBase {
		public TableOfContentsSelectionAdorner(DiagramItem diagramItem)
			: base(diagramItem) {
		}
		protected override IInputElement CreateInputElement() {
			return new XRTableOfContentsDiagramItem.XRTableOfContentsDiagramItemInputElement((XRTableOfContentsDiagramItem)DiagramItem, ItemInputElementKind.Selection);
		}
	}
}
