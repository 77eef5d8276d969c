/*
 * A generic base for the tree node listing a 2D XY diagram's secondary X axes, where T is the
 * concrete axis type. The parent diagram's SecondaryAxesX collection backs it. New axes come from
 * T's parameterless constructor, and each axis is wrapped in DiagramSecondaryAxisXNode<T>.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	abstract public class DiagramSecondaryAxesXCollectionNode<T> : ChartCollectionNode<T> where T : DevExpress.XtraCharts.Axis2D, new() {
		/// <summary>
		/// The parent's component must implement IXYDiagram2D; otherwise the cast throws
		/// InvalidCastException.
		/// </summary>
		protected DiagramSecondaryAxesXCollectionNode(ChartDiagramNode parent)
			: base(parent, ((DevExpress.XtraCharts.IXYDiagram2D)parent.Component).SecondaryAxesX) {
		}

		protected override T CreateCollectionItem() {
			return new T();
		}
		protected override ChartElementNodeBase CreateNode(T component) {
			return DiagramSecondaryAxisXNode<T>.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// The collection is read through the selection model as IXYDiagram2D.SecondaryAxesX,
			// matching the constructor's source.
			return XRDiagram.SelectionModel.GetPropertyValueCore((DevExpress.XtraCharts.IXYDiagram2D x) => x.SecondaryAxesX);
		}
	}
}
