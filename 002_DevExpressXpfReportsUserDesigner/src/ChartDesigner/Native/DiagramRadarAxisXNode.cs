/*
 * Tree node for the X axis of a radar diagram, created through ViewModelSource; the parent's
 * component must be a RadarDiagram, else the cast throws.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Mvvm.POCO;
	using DevExpress.XtraCharts;

	[POCOViewModel]
	public class DiagramRadarAxisXNode : ChartElementNamedNode {
		public static DiagramRadarAxisXNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramRadarAxisXNode(parent));
		}
		protected DiagramRadarAxisXNode(ChartDiagramNode parent) : base(parent, ((RadarDiagram)parent.Component).AxisX) { }
	}
}
