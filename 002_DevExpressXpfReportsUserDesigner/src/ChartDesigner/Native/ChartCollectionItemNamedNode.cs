/*
 * Tree node for a named chart collection item, headed by the element's name.
 */
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class ChartCollectionItemNamedNode<T> : ChartCollectionItemNode<T> where T : ChartElementNamed {
		protected ChartCollectionItemNamedNode(ChartCollectionNode<T> collectionNode, T chartElement)
			: base(collectionNode, chartElement) { }
		public override string Header {
			get {
				// Read on each access; no copy of the name is kept.
				return Component.Name;
			}
		}
	}
}
