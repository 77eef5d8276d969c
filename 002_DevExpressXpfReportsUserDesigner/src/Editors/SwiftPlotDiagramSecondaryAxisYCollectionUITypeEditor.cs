/*
 * Edits a chart's collection of swift plot secondary Y axes and gives the editor its own default
 * style key. CreateItem finds the XRChartDiagramItem owning the collection and passes a new axis
 * to its ItemFactory.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Editors;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraCharts;

	public class SwiftPlotDiagramSecondaryAxisYCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisY>> {
		static SwiftPlotDiagramSecondaryAxisYCollectionUITypeEditor() {
			DependencyPropertyRegistrator<SwiftPlotDiagramSecondaryAxisYCollectionUITypeEditor>.New()
				.OverrideDefaultStyleKey();
		}
		public override object CreateItem() {
			var chart = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
			// The axis name comes from passing the "Secondary AxisY " prefix through
			// GetDisplayPropertyName. The cast throws if the factory returns another item type.
			return (ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisY>)chart.ItemFactory(new SwiftPlotDiagramSecondaryAxisY(GetDisplayPropertyName("Secondary AxisY ")));
		}
	}
}
