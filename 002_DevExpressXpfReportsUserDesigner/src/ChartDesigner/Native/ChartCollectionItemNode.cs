/*
 * Base tree node for one element inside a chart collection node; such items report they can be
 * deleted, and removal is passed to ChartStructureHelper with this node.
 */
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class ChartCollectionItemNode<T> : ChartElementNodeBase where T : ChartElement {
		protected ChartCollectionItemNode(ChartCollectionNode<T> collectionNode, T chartElement)
			: base(collectionNode, chartElement) { }
		public override bool CanDelete => true;
		public new T Component => (T)base.Component;
		public override void Remove() {
			ChartStructureHelper.RemoveCollectionItemNode(this);
		}
	}
}
