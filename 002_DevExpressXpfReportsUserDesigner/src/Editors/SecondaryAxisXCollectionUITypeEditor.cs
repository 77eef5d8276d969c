/*
 * Provides a report-designer editor for a chart's secondary X axes; new axes are created through
 * the owning chart diagram item.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SecondaryAxisXCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartAxisDiagramItem<SecondaryAxisX>> {
        static SecondaryAxisXCollectionUITypeEditor() {
            DependencyPropertyRegistrator<SecondaryAxisXCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Finds the XRChartDiagramItem above the collection owner and has its ItemFactory wrap a
        /// SecondaryAxisX named from the "Secondary AxisX " prefix, then casts the result to the
        /// axis diagram item type.
        /// </summary>
        public override object CreateItem() {
            var parentChart = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            return (ChartAxisDiagramItem<SecondaryAxisX>)parentChart.ItemFactory(new SecondaryAxisX() {
                Name = GetDisplayPropertyName("Secondary AxisX ")
            });
        }
    }
}
