/*
 * Payload for toolbox drags; it adds nothing to its base.
 */
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public sealed class ToolBoxDragDropData : DiagramItemDragDropData {
		public ToolBoxDragDropData(IDiagramItem item)
			: base(item) {
		}
	}
}
