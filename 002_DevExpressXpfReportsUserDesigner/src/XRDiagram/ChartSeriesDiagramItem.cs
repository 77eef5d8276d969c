/*
 * A diagram item for a chart series. It can be deleted by default, exposes its object as a Series,
 * and adds the series points to the base item's chart elements.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class ChartSeriesDiagramItem : ChartSeriesBaseDiagramItem {
		static ChartSeriesDiagramItem() {
			DependencyPropertyRegistrator<ChartSeriesDiagramItem>.New()
				.OverrideMetadata(DiagramItem.CanDeleteProperty, true);
		}
		public new Series XRObject {
			// The cast throws InvalidCastException if the underlying object is not a Series.
			get { return (Series)base.XRObject; }
		}
		internal override IList<ChartElement> CreateElements() {
			IList<ChartElement> ieWorkaround = base.CreateElements();
			IList<SeriesPoint> seriesPoints = ListAdapter<SeriesPoint>.FromObjectList(XRObject.Points);
			// The points list is passed first and the base elements second to the combining
			// adapter.
			ieWorkaround = ListAdapter<ChartElement>.FromTwoLists(seriesPoints, ieWorkaround);
			return ieWorkaround;
		}
	}
}
