/*
 * Edits a chart's series title collection. CreateItem finds the XRChartDiagramItem that owns the
 * edited collection, and its ItemFactory wraps a new SeriesTitle as a ChartSeriesTitleDiagramItem.
 * The static constructor gives the editor its own default style key.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Editors;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraCharts;

	public class SeriesTitleCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartSeriesTitleDiagramItem> {
		static SeriesTitleCollectionUITypeEditor() {
			DependencyPropertyRegistrator<SeriesTitleCollectionUITypeEditor>.New()
				.OverrideDefaultStyleKey();
		}
		public override object CreateItem() {
			var chart = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
			return (ChartSeriesTitleDiagramItem)chart.ItemFactory(new SeriesTitle());
		}
	}
}
