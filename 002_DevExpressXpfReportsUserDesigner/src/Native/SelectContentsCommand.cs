namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.UI.Interactivity;
    using DevExpress.Utils;
    using DevExpress.Xpf.Printing;
    using DevExpress.Xpf.Reports.UserDesigner.Services;
    using DevExpress.XtraPrinting;
    using System.Windows;
    using DevExpress.XtraPrinting.DataNodes;
    using DevExpress.XtraReports.UI;
    using System.Drawing.Printing;
    using DevExpress.Utils.Serializing;
    using DevExpress.XtraReports;
    using DevExpress.XtraReports.Native;
    using DevExpress.XtraPrinting.Native;
    using DevExpress.Serialization;
    using DevExpress.Data;
    using DevExpress.Xpf.Reports.UserDesigner.DocumentTree;
    using DevExpress.Data.Utils.MVVM;
    using DevExpress.XtraPrinting.Preview;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Bars;
}
