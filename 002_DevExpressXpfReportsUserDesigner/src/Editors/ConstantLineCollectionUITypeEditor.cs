/*
 * Provides the collection editor for a chart's constant lines, creating each new line through the
 * owning chart's item factory with a numbered name.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ConstantLineCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartConstantLineDiagramItem> {
        static ConstantLineCollectionUITypeEditor() {
            DependencyPropertyRegistrator<ConstantLineCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }

        public override object CreateItem() {
            XRChartDiagramItem chart = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            // GetDisplayPropertyName gives "ConstantLine1", or the next free number; for example,
            // with ConstantLine1 present the new line becomes ConstantLine2.
            return chart.ItemFactory(new ConstantLine { Name = GetDisplayPropertyName("ConstantLine") });
        }
    }
}
