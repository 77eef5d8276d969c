/*
 * Represents one axis strip in the structure tree. The visibility state comes from Strip.Visible,
 * and toggling writes its inverse through the diagram selection model inside
 * DoWithRestoreSelection.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisStripNode : ChartCollectionItemNamedNode<Strip> {
		public static AxisStripNode Create(AxisStripCollectionNode parent, Strip strip) {
			return ViewModelSource.Create(() => new AxisStripNode(parent, strip));
		}

		protected AxisStripNode(AxisStripCollectionNode parent, Strip strip)
			: base(parent, strip) {
		}

		public override bool CanChangeVisibility { get { return true; } }
		public override bool Visible { get { return Component.Visible; } }

		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() =>
					{
						SelectionModel<IDiagramItem> selection = ChartDiagramItem.GetDiagram().SelectionModel;
						// The negated current value makes this a flip: hidden strips become
						// visible and visible strips become hidden.
						selection.SetPropertyValueCore((Strip x) => x.Visible, !Visible);
					});
		}
	}
}
