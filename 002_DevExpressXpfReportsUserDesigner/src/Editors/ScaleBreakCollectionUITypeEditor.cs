/*
 * Provides a report-designer editor for a chart's scale breaks; new breaks are created through the
 * owning chart diagram item.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ScaleBreakCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartScaleBreakDiagramItem> {
        static ScaleBreakCollectionUITypeEditor() {
            DependencyPropertyRegistrator<ScaleBreakCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Finds the XRChartDiagramItem above the collection owner and lets its ItemFactory wrap a
        /// ScaleBreak whose name is derived from the "Scale Break " prefix.
        /// </summary>
        public override object CreateItem() {
            var parentChart = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            return parentChart.ItemFactory(new ScaleBreak {
                Name = GetDisplayPropertyName("Scale Break ")
            });
        }
    }
}
