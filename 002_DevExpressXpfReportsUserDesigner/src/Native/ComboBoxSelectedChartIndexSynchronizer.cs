namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using DevExpress.Mvvm.UI;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner.Reporting;
    using DevExpress.XtraReports.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Utils;
    using DevExpress.Xpf.Reports.UserDesigner.Model.Interfaces;
    using DevExpress.XtraCharts.Designer;
}
