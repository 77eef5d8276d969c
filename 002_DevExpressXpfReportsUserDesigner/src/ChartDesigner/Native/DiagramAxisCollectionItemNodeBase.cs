/*
 * A base class for axis nodes that sit in a collection; such nodes can be deleted, and Remove
 * passes the node to ChartStructureHelper.RemoveCollectionItemNode.
 */
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	abstract public class DiagramAxisCollectionItemNodeBase : DiagramAxisNodeBase {
		protected DiagramAxisCollectionItemNodeBase(ChartElementNodeBase parent, DevExpress.XtraCharts.Axis2D axis)
			: base(parent, axis) {
		}

		public override bool CanDelete { get { return true; } }
		public override void Remove() {
			ChartStructureHelper.RemoveCollectionItemNode(this);
		}
	}
}
