/*
 * Edits a chart's collection of swift plot secondary X axes and gives the editor its own default
 * style key. CreateItem finds the XRChartDiagramItem owning the collection and passes a new axis
 * to its ItemFactory.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Editors;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraCharts;

	public class SwiftPlotDiagramSecondaryAxisXCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisX>> {
		static SwiftPlotDiagramSecondaryAxisXCollectionUITypeEditor() {
			DependencyPropertyRegistrator<SwiftPlotDiagramSecondaryAxisXCollectionUITypeEditor>.New()
				.OverrideDefaultStyleKey();
		}
		public override object CreateItem() {
			var chart = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
			// The axis name comes from passing the "Secondary AxisX " prefix through
			// GetDisplayPropertyName. The cast throws if the factory returns another item type.
			return (ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisX>)chart.ItemFactory(new SwiftPlotDiagramSecondaryAxisX(GetDisplayPropertyName("Secondary AxisX ")));
		}
	}
}
