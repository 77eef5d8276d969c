/*
 * Provides the collection editor for a chart's titles, creating each new ChartTitle through the
 * item factory of the chart that owns the edited collection.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ChartTitleCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartChartTitleDiagramItem> {
        static ChartTitleCollectionUITypeEditor() {
            DependencyPropertyRegistrator<ChartTitleCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }

        public override object CreateItem() {
            // The collection owner can sit below the chart, so GetOwnerByType walks up parent
            // items until it reaches an XRChartDiagramItem.
            XRChartDiagramItem chart = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            return chart.ItemFactory(new ChartTitle());
        }
    }
}
