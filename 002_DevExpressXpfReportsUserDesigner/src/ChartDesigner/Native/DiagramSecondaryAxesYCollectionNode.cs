/*
 * A generic base for the tree node listing a 2D XY diagram's secondary Y axes, where T is the
 * concrete axis type. The parent diagram's SecondaryAxesY collection backs it. New axes are
 * created with new T(), and each axis is wrapped in DiagramSecondaryAxisYNode<T>.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	abstract public class DiagramSecondaryAxesYCollectionNode<T> : ChartCollectionNode<T> where T : DevExpress.XtraCharts.Axis2D, new() {
		/// <summary>
		/// The cast to IXYDiagram2D throws InvalidCastException when the parent diagram does not
		/// implement it.
		/// </summary>
		protected DiagramSecondaryAxesYCollectionNode(ChartDiagramNode parent)
			: base(parent, ((DevExpress.XtraCharts.IXYDiagram2D)parent.Component).SecondaryAxesY) { }

		protected override T CreateCollectionItem() {
			return new T();
		}
		protected override ChartElementNodeBase CreateNode(T component) {
			return DiagramSecondaryAxisYNode<T>.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// Reads SecondaryAxesY through the selection model, the same collection the
			// constructor binds to.
			return XRDiagram.SelectionModel.GetPropertyValueCore((DevExpress.XtraCharts.IXYDiagram2D x) => x.SecondaryAxesY);
		}
	}
}
