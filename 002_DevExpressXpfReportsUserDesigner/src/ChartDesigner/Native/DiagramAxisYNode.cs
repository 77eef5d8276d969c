/*
 * Tree node for the Y axis of a 2D diagram; the parent's component must implement IXYDiagram2D,
 * else the constructor's cast throws.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Mvvm.POCO;
	using DevExpress.XtraCharts;

	[POCOViewModel]
	public class DiagramAxisYNode : DiagramAxisNodeBase {
		public static DiagramAxisYNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramAxisYNode(parent));
		}
		protected DiagramAxisYNode(ChartDiagramNode parent) : base(parent, ((IXYDiagram2D)parent.Component).AxisY) { }
	}
}
