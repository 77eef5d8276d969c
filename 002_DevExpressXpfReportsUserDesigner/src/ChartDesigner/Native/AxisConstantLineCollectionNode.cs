/*
 * Builds the structure-tree node that lists the constant lines of one 2D axis. A parent axis node
 * creates it through Create and passes its axis's ConstantLines as the backing collection. The
 * class supplies the hooks of the base collection node: a blank ConstantLine for new items, an
 * AxisConstantLineNode wrapper for each line, and the diagram selection model's ConstantLines
 * value as the editable collection.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisConstantLineCollectionNode : ChartCollectionNode<ConstantLine> {
		public static AxisConstantLineCollectionNode Create(DiagramAxisNodeBase parent) {
			// ViewModelSource.Create builds the POCO view-model subclass, so instances come only
			// from this factory and the constructor stays protected.
			return ViewModelSource.Create(() => new AxisConstantLineCollectionNode(parent));
		}

		protected AxisConstantLineCollectionNode(DiagramAxisNodeBase parent)
			: base(parent, parent.Component.ConstantLines) {
		}

		public override string Header {
			// The caption is the localized collection name followed by the current child count, so
			// three child nodes give "<name> (3)".
			get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_ConstantLineCollection), Children.Count); }
		}

		protected override ConstantLine CreateCollectionItem() {
			return new ConstantLine();
		}
		protected override ChartElementNodeBase CreateNode(ConstantLine component) {
			return AxisConstantLineNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// Reads ConstantLines through the selection model with Axis2D as the declared type, so
			// any selected 2D axis qualifies.
			return XRDiagram.SelectionModel.GetPropertyValueCore((Axis2D x) => x.ConstantLines);
		}
	}
}
