/*
 * Provides a report-designer editor for a chart's secondary Y axes; new axes are created through
 * the owning chart diagram item.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SecondaryAxisYCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartAxisDiagramItem<SecondaryAxisY>> {
        static SecondaryAxisYCollectionUITypeEditor() {
            DependencyPropertyRegistrator<SecondaryAxisYCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Finds the XRChartDiagramItem above the collection owner and has its ItemFactory wrap a
        /// SecondaryAxisY named from the "Secondary AxisY " prefix, then casts the result to the
        /// axis diagram item type.
        /// </summary>
        public override object CreateItem() {
            var parentChart = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            return (ChartAxisDiagramItem<SecondaryAxisY>)parentChart.ItemFactory(new SecondaryAxisY() {
                Name = GetDisplayPropertyName("Secondary AxisY ")
            });
        }
    }
}
