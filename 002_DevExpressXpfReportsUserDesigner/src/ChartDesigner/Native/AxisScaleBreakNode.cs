/*
 * Represents one scale break in the structure tree. Its visibility toggle mirrors the break's
 * Visible flag and writes the inverse through the diagram's selection model while
 * DoWithRestoreSelection wraps the change.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisScaleBreakNode : ChartCollectionItemNamedNode<ScaleBreak> {
		public static AxisScaleBreakNode Create(AxisScaleBreakCollectionNode parent, ScaleBreak scaleBreak) {
			return ViewModelSource.Create(() => new AxisScaleBreakNode(parent, scaleBreak));
		}

		protected AxisScaleBreakNode(AxisScaleBreakCollectionNode parent, ScaleBreak scaleBreak)
			: base(parent, scaleBreak) {
		}

		public override bool CanChangeVisibility { get { return true; } }
		public override bool Visible { get { return Component.Visible; } }

		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() =>
					{
						SelectionModel<IDiagramItem> selection = ChartDiagramItem.GetDiagram().SelectionModel;
						// The inverse of the flag read just before is written, so repeated calls
						// alternate between shown and hidden.
						selection.SetPropertyValueCore((ScaleBreak x) => x.Visible, !Visible);
					});
		}
	}
}
