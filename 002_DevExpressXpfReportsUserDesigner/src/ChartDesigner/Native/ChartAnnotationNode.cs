/*
 * Tree node for one chart annotation. Toggling its visibility writes the inverse of Visible
 * through the diagram selection model while the annotation is briefly selected.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartAnnotationNode : ChartCollectionItemNamedNode<Annotation> {
		public static ChartAnnotationNode Create(ChartAnnotationCollectionNode annotationsNode, Annotation annotation) {
			return ViewModelSource.Create(() => new ChartAnnotationNode(annotationsNode, annotation));
		}
		protected ChartAnnotationNode(ChartAnnotationCollectionNode annotationsNode, Annotation annotation) : base(annotationsNode, annotation) { }
		public override bool CanChangeVisibility { get { return true; } }
		public override bool Visible { get { return Component.Visible; } }
		protected override void ChangeVisibilityCore() {
			// Visible is read before the write, so the value set is the inverse of the current
			// flag; DoWithRestoreSelection selects this annotation so the setter targets it.
			DoWithRestoreSelection(() => ChartDiagramItem.GetDiagram().SelectionModel.SetPropertyValueCore<Annotation, bool>(x => x.Visible, !Visible));
		}
	}
}
