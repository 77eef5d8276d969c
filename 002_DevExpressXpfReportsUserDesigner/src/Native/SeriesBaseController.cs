/*
 * Wraps a chart series so that switching to a swift-plot view freezes the label seen through the
 * wrapper at its value from before the switch. The freeze ends when a non-swift-plot view replaces
 * the swift-plot one or a label is assigned.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class SeriesBaseController {
		readonly SeriesBase seriesBase;

		bool isFreezed;
		SeriesLabelBase freezedLabel;

		public SeriesBaseController(SeriesBase seriesBase) {
			this.seriesBase = seriesBase;
		}

		public SeriesViewBase View {
			get {
				return seriesBase.View;
			}
			set {
				if(value is SwiftPlotSeriesViewBase) {
					freezedLabel = seriesBase.Label;
					isFreezed = true;
				} else {
					freezedLabel = null;
					// Leaving a swift-plot view unfreezes, so the getter returns the series' label again.
					if(seriesBase.View is SwiftPlotSeriesViewBase)
						isFreezed = false;
				}
				seriesBase.View = value;
			}
		}

		public SeriesLabelBase Label {
			get {
				if(!isFreezed)
					return seriesBase.Label;
				return freezedLabel; 
			}
			set {
				seriesBase.Label = value;
				freezedLabel = null;
				isFreezed = false;
			}
		}
	}
}
