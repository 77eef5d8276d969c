/*
 * A control that frames a band item in the diagram's adorner layer. Its constructor asks the
 * item's diagram to bind it to the band's real kind. It then stores the item in a dependency
 * property and records whether the band is vertical.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandBorderAdorner : Control<BandBorderAdorner>, IXRAdorner {
		public static readonly System.Windows.DependencyProperty DiagramItemProperty;
		public bool IsInVerticalBand { get; }
		/// <summary>
		/// Registers DiagramItem as a dependency property, so it can be bound and styled.
		/// </summary>
		static BandBorderAdorner() {
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<BandBorderAdorner>.New();
			dependencyPropertyRegistrator.Register(d => d.DiagramItem, out DiagramItemProperty);
		}
		public BandBorderAdorner(BandDiagramItemBase diagramItem) {
			XRDiagramControl diagram = XRDiagramItemBase.GetDiagram(diagramItem);
			diagram.BindBandResizeAdorner(this, diagramItem.GetRealBandKind());
			AdornerLayer.SetForceBoundsRounding(this, true);
			DiagramItem = diagramItem;
			// This is a get-only property, so the flag is fixed here and does not follow later
			// changes to DiagramItem.
			IsInVerticalBand = diagramItem.IsInVerticalBand();
		}
		public DiagramItem DiagramItem {
			get { return (DiagramItem)GetValue(DiagramItemProperty); }
			set { SetValue(DiagramItemProperty, value); }
		}
	}
}
