namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Commands;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraCharts;
    using DevExpress.Utils.Serializing;
    using DevExpress.Utils.Zip;
    using System.Runtime.Serialization.Json;
    using DevExpress.XtraReports;
}
