/*
 * An adorner for a band item's margin area. It binds itself to the diagram's render-layer root and
 * routes its input to the band as margin input. It also turns a margin thickness into a width.
 */
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandMarginAdorner : Control<BandMarginAdorner> {
		public static readonly System.Windows.DependencyProperty DiagramItemProperty;
		static BandMarginAdorner() {
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<BandMarginAdorner>.New();
			dependencyPropertyRegistrator.Register(d => d.DiagramItem, out DiagramItemProperty);
		}
		public BandDiagramItemBase DiagramItem {
			get { return (BandDiagramItemBase)GetValue(DiagramItemProperty); }
			set { SetValue(DiagramItemProperty, value); }
		}
		/// <summary>
		/// The input factory captures the constructor argument, so reassigning DiagramItem later
		/// does not change which band receives margin input.
		/// </summary>
		public BandMarginAdorner(BandDiagramItemBase diagramItem) {
			DiagramItem = diagramItem;
			XRDiagramItemBase.GetDiagram(diagramItem).BindRenderLayerRootAdornerElement(this);
			DiagramInput.SetInputElementFactory(this, () => new BandDiagramItemBase.BandDiagramItemInputElement(diagramItem, ItemInputElementKind.Margin));
			AdornerLayer.SetForceBoundsRounding(this, true);
		}
		/// <summary>
		/// Negates the left edge, since the margin is stored as a negative offset; for example, a
		/// Left of -20 gives a width of 20.
		/// </summary>
		public static double GetMarginWidth(Thickness margin) {
			return -margin.Left;
		}
	}
}
