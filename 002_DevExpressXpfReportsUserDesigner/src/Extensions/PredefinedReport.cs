/*
 * Pairs a report Type with a display name, and PredefinedReportCollection holds such pairs in an
 * observable collection that raises change notifications.
 */
using System;
using System.Collections.ObjectModel;
using DevExpress.XtraReports.UI;
using DevExpress.Images;
using DevExpress.Utils;
using DevExpress.XtraReports.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    public class PredefinedReport {
        public Type Type { get; set; }
        public String ReportName { get; set; }
    }
    public class PredefinedReportCollection : ObservableCollection<PredefinedReport> {
    }
}
