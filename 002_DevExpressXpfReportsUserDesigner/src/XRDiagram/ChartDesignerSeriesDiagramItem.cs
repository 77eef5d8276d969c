/*
 * A diagram item for a concrete Series. Its items can be deleted by default. It exposes the
 * series' points as child chart elements alongside the base elements.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Collections.Generic;
	using System.Windows;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XREditors;
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.Bars;
	public class ChartDesignerSeriesDiagramItem : ChartDesignerSeriesBaseDiagramItem {
		static ChartDesignerSeriesDiagramItem() {
			// Changes the CanDelete default to true for this item type only.
			DependencyPropertyRegistrator<ChartDesignerSeriesDiagramItem>.New()
				.OverrideMetadata(DiagramItem.CanDeleteProperty, true, null, System.Windows.FrameworkPropertyMetadataOptions.None);
		}
		public new Series XRObject {
			get { return (Series)base.XRObject; }
		}
		/// <summary>
		/// Points are passed as the first list to FromTwoLists and the base elements as the second.
		/// </summary>
		internal override IList<ChartElement> CreateElements() {
			IList<ChartElement> list = base.CreateElements();
			IList<SeriesPoint> points = ListAdapter<SeriesPoint>.FromObjectList(XRObject.Points);
			list = ListAdapter<ChartElement>.FromTwoLists(points, list, null);
			return list;
		}
	}
}
