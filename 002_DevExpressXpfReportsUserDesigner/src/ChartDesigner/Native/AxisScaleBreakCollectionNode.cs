/*
 * Builds the structure-tree node that lists the scale breaks of an axis. Its parent axis node
 * supplies the backing ScaleBreaks collection. New items are blank ScaleBreak objects, each
 * wrapped in an AxisScaleBreakNode. Edits read ScaleBreaks through the diagram selection model.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisScaleBreakCollectionNode : ChartCollectionNode<ScaleBreak> {
		public static AxisScaleBreakCollectionNode Create(DiagramAxisNodeBase parent) {
			return ViewModelSource.Create(() => new AxisScaleBreakCollectionNode(parent));
		}

		/// <summary>
		/// ScaleBreaks belongs to Axis rather than Axis2D, hence the cast; DiagramAxisNodeBase adds
		/// this node only when its component is an Axis, so the cast holds there.
		/// </summary>
		protected AxisScaleBreakCollectionNode(DiagramAxisNodeBase parent)
			: base(parent, ((Axis)parent.Component).ScaleBreaks) {
		}

		public override string Header {
			get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_ScaleBreakCollection), Children.Count); }
		}

		protected override ScaleBreak CreateCollectionItem() {
			return new ScaleBreak();
		}
		protected override ChartElementNodeBase CreateNode(ScaleBreak component) {
			return AxisScaleBreakNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// Axis rather than Axis2D is the declared type here because only Axis exposes
			// ScaleBreaks.
			return XRDiagram.SelectionModel.GetPropertyValueCore((Axis x) => x.ScaleBreaks);
		}
	}
}
