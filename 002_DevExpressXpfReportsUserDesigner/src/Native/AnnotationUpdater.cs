/*
 * Gives series points, charts and XY diagram panes one entry point each. Each entry point passes a
 * selector for the owner's Annotations collection to a shared generic helper.
 */
using System;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class AnnotationUpdater {
		public static void UpdateAnnotations(SeriesPoint seriesPoint) {
			UpdateAnnotations(seriesPoint, x => x.Annotations);
		}
		public static void UpdateAnnotations(Chart chart) {
			UpdateAnnotations(chart, x => x.Annotations);
		}
		public static void UpdateAnnotations(XYDiagramPaneBase pane) {
			UpdateAnnotations(pane, x => x.Annotations);
		}
		static void UpdateAnnotations<T>(T owner, Func<T, IAnnotationCollection> getAnnotations) {
			var annotations = getAnnotations(owner);
		}
	}
}
