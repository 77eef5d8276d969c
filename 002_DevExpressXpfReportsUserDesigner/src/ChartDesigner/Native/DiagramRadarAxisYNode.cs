/*
 * Tree node for a radar diagram's Y axis whose visibility can be toggled from the tree; its
 * Visible state mirrors the axis.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Diagram.Core;
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Mvvm.POCO;
	using DevExpress.XtraCharts;

	[POCOViewModel]
	public class DiagramRadarAxisYNode : ChartElementNamedNode {
		public static DiagramRadarAxisYNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramRadarAxisYNode(parent));
		}
		protected DiagramRadarAxisYNode(ChartDiagramNode parent) : base(parent, ((RadarDiagram)parent.Component).AxisY) { }
		public override bool CanChangeVisibility => true;
		public new RadarAxisY Component => (RadarAxisY)base.Component;
		public override bool Visible => Component.Visible;
		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() => {
				SelectionModel<IDiagramItem> selection = ChartDiagramItem.GetDiagram().SelectionModel;
				// The new value is the negation of the current one, so each call flips it; it goes
				// through the diagram's selection model rather than the axis directly.
				selection.SetPropertyValueCore<RadarAxisY, bool>(x => x.Visible, !Visible);
			});
		}
	}
}
