/*
 * Drag payload holding the dragged diagram item, the base for field-list and toolbox drags.
 */
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public class DiagramItemDragDropData {
		public DiagramItemDragDropData(IDiagramItem item) {
			Item = item;
		}
		public IDiagramItem Item { get; private set; }
	}
}
