/*
 * Serves reports from a PredefinedReportCollection by key, where each entry's ReportName is its
 * key.
 */
using System;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Native {
    class PredefinedReportsStore {
        readonly PredefinedReportCollection collection;
        public PredefinedReportsStore(PredefinedReportCollection collection) {
            this.collection = collection;
        }
        public XtraReport GetItem(string key) {
            // Takes the first entry whose ReportName equals the key and instantiates its Type,
            // which must derive from XtraReport, through a parameterless constructor.
            return collection.FirstOrDefault(r => r.ReportName == key)
                .With(info => (XtraReport)Activator.CreateInstance(info.Type));
        }
        public string[] GetKeys() {
            return collection.Select(r => r.ReportName).ToArray();
        }
        public ReportInfo GetMetadata(string key) {
            // Uses the key as both Key and Name, and passes true where loaded infos get false.
            return collection.FirstOrDefault(r => r.ReportName == key)
                .With(m => new ReportInfo(key, true) { Name = key });
        }
    }
}
