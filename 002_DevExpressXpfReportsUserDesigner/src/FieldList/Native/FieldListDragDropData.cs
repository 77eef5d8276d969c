/*
 * Payload for field-list drags: besides the diagram item, it carries the dragged nodes, the tool
 * that builds report controls from them, and their DataInfo list.
 */
using System.Collections.Generic;
using DevExpress.Diagram.Core;
using DevExpress.Data.Browsing;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public sealed class FieldListDragDropData : DiagramItemDragDropData {
		public FieldListDragDropData(IDiagramItem item, IEnumerable<FieldListNodeBase> fieldListNodes, FieldListNodeXRTool fieldListTool, List<DataInfo> dataPairs)
			: base(item) {
			FieldListNodes = fieldListNodes;
			FieldListTool = fieldListTool;
			DataPairs = dataPairs;
		}
		public IEnumerable<FieldListNodeBase> FieldListNodes { get; private set; }
		public FieldListNodeXRTool FieldListTool { get; private set; }
		public List<DataInfo> DataPairs { get; private set; }
	}
}
