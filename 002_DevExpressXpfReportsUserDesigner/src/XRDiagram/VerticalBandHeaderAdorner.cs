/*
 * A header control shown as an adorner just above a vertical band's diagram item, carrying the
 * band's kind, name and selection state. The constructor ties it to one band item. It lifts the
 * header above the item by a negative top margin and mirrors the item's IsSelected one-way into
 * IsBandSelected. Input on the header is routed to a band input element built for that same item.
 * When BandHeaderHeight changes, the margin is applied again.
 */
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {

	public class VerticalBandHeaderAdorner :Control<VerticalBandHeaderAdorner >, IXRAdorner {
		public static readonly DependencyProperty BandKindProperty;
		public static readonly DependencyProperty BandNameProperty;
		public static readonly DependencyProperty IsBandSelectedProperty;
		public static readonly DependencyProperty DiagramItemProperty;
		public static readonly DependencyProperty BandHeaderHeightProperty;

		static VerticalBandHeaderAdorner() {
			DependencyPropertyRegistrator<VerticalBandHeaderAdorner>.New()
				.Register(d => d.BandKind, out BandKindProperty, BandKind.VerticalHeader, d => d.OnBandKindChanged())
				.Register(d => d.BandName, out BandNameProperty, "")
				.Register(d => d.IsBandSelected, out IsBandSelectedProperty, false)
				.Register(d => d.DiagramItem, out DiagramItemProperty, default(VerticalBandDiagramItemBase))
				.Register(d => d.BandHeaderHeight, out BandHeaderHeightProperty, 5d, _ => _.OnHeaderHeightChanged())
				;
		}
		void OnHeaderHeightChanged() {
			// The top margin is the negated height, so with the default of 5 the header sits 5
			// units above the band's top edge.
			AdornerLayer.SetAdornerMargin(this, new Thickness(0, -BandHeaderHeight, 0, 0));
		}

		public VerticalBandHeaderAdorner(VerticalBandDiagramItemBase diagramItem) {
			AdornerLayer.SetAdornerMargin(this, new Thickness(0, -BandHeaderHeight, 0, 0));
			AdornerLayer.SetForceBoundsRounding(this, true);
			DiagramItem = diagramItem;

			SetBinding(IsBandSelectedProperty, new Binding(DevExpress.Xpf.Diagram.DiagramItem.IsSelectedProperty.Name) {
				Source = diagramItem,
				Mode = BindingMode.OneWay,
			});
			// The factory builds a Default-kind band input element over the same item, so clicks
			// and drags on the header act on the band itself.
			DiagramInput.SetInputElementFactory(this, () => new BandDiagramItemBase.BandDiagramItemInputElement(diagramItem, ItemInputElementKind.Default));
			// This is read once here and is not updated if the item later moves in or out of a
			// vertical band.
			IsInVerticalBand = diagramItem.IsInVerticalBand();
		}

		public BandKind BandKind {
			get { return (BandKind)GetValue(BandKindProperty); }
			set { SetValue(BandKindProperty, value); }
		}

		public string BandName {
			get { return (string)GetValue(BandNameProperty); }
			set { SetValue(BandNameProperty, value); }
		}

		private void OnBandKindChanged() {

		}

		public bool IsBandSelected {
			get { return (bool)GetValue(IsBandSelectedProperty); }
			set { SetValue(IsBandSelectedProperty, value); }
		}

		public VerticalBandDiagramItemBase DiagramItem {
			get { return (VerticalBandDiagramItemBase)GetValue(DiagramItemProperty); }
			set { SetValue(DiagramItemProperty, value); }
		}
		public double BandHeaderHeight {
			get { return (double)GetValue(BandHeaderHeightProperty); }
			set { SetValue(BandHeaderHeightProperty, value); }
		}

		public bool IsInVerticalBand { get; }

		/// <summary>
		/// Gives the adorner layer the band item through the base DiagramItem type.
		/// </summary>
		DiagramItem IXRAdorner.DiagramItem {
			get { return DiagramItem; }
		}
	}
}
