/*
 * Builds the structure-tree node that lists the strips of a 2D axis. The parent axis node's Strips
 * collection backs it. New entries are blank Strip objects, each child is an AxisStripNode, and
 * the editable collection is read through the selection model as Axis2D.Strips.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisStripCollectionNode : ChartCollectionNode<Strip> {
		public static AxisStripCollectionNode Create(DiagramAxisNodeBase parent) {
			return ViewModelSource.Create(() => new AxisStripCollectionNode(parent));
		}

		protected AxisStripCollectionNode(DiagramAxisNodeBase parent)
			: base(parent, parent.Component.Strips) {
		}

		public override string Header {
			// The localized strip-collection name is followed by the child count, for example
			// "<name> (0)" for an axis without strips.
			get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_StripCollection), Children.Count); }
		}

		protected override Strip CreateCollectionItem() {
			return new Strip();
		}
		protected override ChartElementNodeBase CreateNode(Strip component) {
			return AxisStripNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// Declared against Axis2D, matching the Strips collection taken from the parent in the
			// constructor.
			return XRDiagram.SelectionModel.GetPropertyValueCore((Axis2D x) => x.Strips);
		}
	}
}
