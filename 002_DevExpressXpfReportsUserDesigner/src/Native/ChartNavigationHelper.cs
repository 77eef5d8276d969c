/*
 * Hit-tests a chart at a WPF point, truncated to integer drawing coordinates, and returns the
 * element under it only if it is an IAnnotationDragElement, otherwise null.
 */
using System.Windows;
using DevExpress.XtraCharts.Native;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class ChartNavigationHelper {
        public static IAnnotationDragElement GetFocusedAnnotationChartElementByPoint(Point p, Chart chart) {
            var area = chart.HitTestController.FindSpecificCursorArea(
                new System.Drawing.Point((int)p.X, (int)p.Y));
            return area.With(x => (object)x.Element) as IAnnotationDragElement;
        }
    }
}
