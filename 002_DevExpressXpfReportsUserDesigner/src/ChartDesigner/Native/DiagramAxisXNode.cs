/*
 * Tree node for the X axis of a 2D diagram; the parent's component must implement IXYDiagram2D,
 * else the constructor's cast throws.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Mvvm.POCO;
	using DevExpress.XtraCharts;

	[POCOViewModel]
	public class DiagramAxisXNode : DiagramAxisNodeBase {
		public static DiagramAxisXNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramAxisXNode(parent));
		}
		protected DiagramAxisXNode(ChartDiagramNode parent) : base(parent, ((IXYDiagram2D)parent.Component).AxisX) { }
	}
}
