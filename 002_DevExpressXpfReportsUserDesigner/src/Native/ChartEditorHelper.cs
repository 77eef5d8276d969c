namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using DevExpress.Utils;
    using DevExpress.XtraCharts.Designer;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Diagram.ServiceModel;
    using DevExpress.Xpf.Printing.Native.Service;
}
