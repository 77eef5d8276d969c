/*
 * Base tree node for a single named chart element, headed by its Name and exposing the component
 * typed as ChartElementNamed.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class ChartElementNamedNode : ChartElementNodeBase {
		protected ChartElementNamedNode(ChartElementNodeBase parent, ChartElementNamed component) : base(parent, component) { }
		public override string Header => Component.Name;
		public new ChartElementNamed Component => (ChartElementNamed)base.Component;
	}
}
