/*
 * Tree node for the X axis of a 3D XY diagram; the parent's component must be an XYDiagram3D, else
 * the constructor's cast throws.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Mvvm.POCO;
	using DevExpress.XtraCharts;

	[POCOViewModel]
	public class DiagramAxisX3DNode : ChartElementNamedNode {
		public static DiagramAxisX3DNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramAxisX3DNode(parent));
		}
		protected DiagramAxisX3DNode(ChartDiagramNode parent) : base(parent, ((XYDiagram3D)parent.Component).AxisX) { }
	}
}
