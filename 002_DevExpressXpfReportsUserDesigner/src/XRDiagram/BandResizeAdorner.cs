/*
 * An adorner for resizing a band. It holds the band kind and resize mode as dependency properties,
 * with defaults of TopMargin and None. The constructor asks the diagram to bind the adorner, which
 * may use a different band kind than the one it stores.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandResizeAdorner : Control<BandResizeAdorner> {
		public static readonly System.Windows.DependencyProperty BandKindProperty;
		public static readonly System.Windows.DependencyProperty ResizeModeProperty;
		static BandResizeAdorner() {
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<BandResizeAdorner>.New();
			dependencyPropertyRegistrator
				.Register(d => d.BandKind, out BandKindProperty, BandKind.TopMargin)
				.Register(d => d.ResizeMode, out ResizeModeProperty, ResizeMode.None);
		}

		/// <summary>
		/// The diagram is used only for binding and is not kept.
		/// </summary>
		public BandResizeAdorner(XRDiagramControl diagram, BandKind bandKind, ResizeMode resizeMode) {
			BandKind = bandKind;
			ResizeMode = resizeMode;
			// BandKind and ResizeMode keep the values passed in. Only the binding uses the swapped
			// kind: a vertical band with VerticalOnly is bound as TopMargin, while BandKind still
			// reports the vertical kind.
			bandKind = bandKind.IsVerticalBand() && resizeMode == ResizeMode.VerticalOnly ? BandKind.TopMargin : bandKind;
			diagram.BindBandResizeAdorner(this, bandKind);
			AdornerLayer.SetForceBoundsRounding(this, true);
		}
		public BandKind BandKind {
			get { return (BandKind)GetValue(BandKindProperty); }
			set { SetValue(BandKindProperty, value); }
		}
		public ResizeMode ResizeMode {
			get { return (ResizeMode)GetValue(ResizeModeProperty); }
			set { SetValue(ResizeModeProperty, value); }
		}
	}
}
