/*
 * A base tree node for a 2D axis that exposes the axis as a typed Component. It builds child
 * collection nodes for constant lines and strips, plus scale breaks when the axis is an Axis. It
 * toggles the axis's Visibility through the selection model, and FindNodeToAdd sends a newly added
 * constant line, scale break or strip to the matching child collection node.
 */
using System.Linq;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraCharts;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	abstract public class DiagramAxisNodeBase : ChartElementNamedNode {
		protected DiagramAxisNodeBase(ChartElementNodeBase parent, Axis2D axis)
			: base(parent, axis) {
		}

		public override bool CanChangeVisibility { get { return true; } }
		public Axis2D Component { get { return (Axis2D)base.Component; } }
		/// <summary>
		/// Default counts as visible, so Visible is false only when Visibility is
		/// DefaultBoolean.False.
		/// </summary>
		public override bool Visible { get { return (Component.Visibility == DefaultBoolean.True || Component.Visibility == DefaultBoolean.Default); } }

		protected override void InitializeChildren() {
			AddChild(AxisConstantLineCollectionNode.Create(this));
			AddChild(AxisStripCollectionNode.Create(this));
			// Only Axis has ScaleBreaks, so other Axis2D types get just two children.
			if(Component is Axis)
				AddChild(AxisScaleBreakCollectionNode.Create(this));
		}

		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() =>
					{
						SelectionModel<IDiagramItem> selection = ChartDiagramItem.GetDiagram().SelectionModel;
						// A visible axis, whether True or Default, is set to False, and a hidden
						// one to True, so Default is never written back.
						selection.SetPropertyValueCore((Axis x) => x.Visibility, Visible ? DefaultBoolean.False : DefaultBoolean.True);
					});
		}

		internal override ChartElementNodeBase FindNodeToAdd(object component) {
			// First throws InvalidOperationException when no matching child exists, for example a
			// ScaleBreak under an axis that is not an Axis.
			if(component is ConstantLine)
				return Children.First(x => x is AxisConstantLineCollectionNode);
			if(component is ScaleBreak)
				return Children.First(x => x is AxisScaleBreakCollectionNode);
			if(component is Strip)
				return Children.First(x => x is AxisStripCollectionNode);
			// Components other than these three types go through the base lookup.
			return base.FindNodeToAdd(component);
		}
	}
}
