/*
 * Tree node for one chart legend in the chart designer, built through ViewModelSource. It reports
 * visibility from the legend's Visibility value and toggles it by writing through the diagram's
 * selection model inside DoWithRestoreSelection.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.Diagram.Core;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartLegendNode : ChartCollectionItemNamedNode<Legend> {
		public static ChartLegendNode Create(ChartLegendCollectionNode legendsNode, Legend legend) {
			return ViewModelSource.Create(() => new ChartLegendNode(legendsNode, legend));
		}
		protected ChartLegendNode(ChartLegendCollectionNode legendsNode, Legend legend) : base(legendsNode, legend) {
		}
		#region IChartVisibleNode implementation
		public override bool CanChangeVisibility {
			get { return true; }
		}
		public override bool Visible {
			get {
				// Default counts as shown, so only an explicit False hides the legend and the
				// toggle below turns it into True.
				return Component.Visibility == DefaultBoolean.True || Component.Visibility == DefaultBoolean.Default;
			}
		}
		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() => {
				var selection = ChartDiagramItem.GetDiagram().SelectionModel;
				selection.SetPropertyValueCore((Legend x) => x.Visibility, Visible ? DefaultBoolean.False : DefaultBoolean.True);
			});
		}
		#endregion
	}
}
