/*
 * View model for the chart designer window: the report model goes to the base view model, and the
 * chart item being edited is kept for the window to read.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    public class ChartDesignerWindowViewModel : ReportModelViewModel {
        private readonly XRChartDiagramItem xrChartDiagramItem;       
        public ChartDesignerWindowViewModel(XtraReportDiagramItem reportModel, XRChartDiagramItem xrChartDiagramItem) : base(reportModel) {
            this.xrChartDiagramItem = xrChartDiagramItem;          
        }
        public XRChartDiagramItem XRChartDiagramItem {
            get { return xrChartDiagramItem; }
        }
    }
}
