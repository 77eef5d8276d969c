/*
 * Represents a single constant line in the chart structure tree. Visibility can always be toggled:
 * Visible mirrors the line's own Visible flag, and ChangeVisibilityCore writes the inverted flag
 * through the diagram's selection model inside DoWithRestoreSelection.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisConstantLineNode : ChartCollectionItemNamedNode<ConstantLine> {
		public static AxisConstantLineNode Create(AxisConstantLineCollectionNode parent, ConstantLine constantLine) {
			return ViewModelSource.Create(() => new AxisConstantLineNode(parent, constantLine));
		}

		protected AxisConstantLineNode(AxisConstantLineCollectionNode parent, ConstantLine constantLine)
			: base(parent, constantLine) {
		}

		public override bool CanChangeVisibility { get { return true; } }
		public override bool Visible { get { return Component.Visible; } }

		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() =>
					{
						SelectionModel<IDiagramItem> selection = ChartDiagramItem.GetDiagram().SelectionModel;
						// Visible is read before the write, so the call flips the current state; a
						// shown line becomes hidden and a hidden one becomes shown.
						selection.SetPropertyValueCore((ConstantLine x) => x.Visible, !Visible);
					});
		}
	}
}
