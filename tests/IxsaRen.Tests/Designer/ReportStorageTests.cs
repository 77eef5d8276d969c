/*
 * Round-trips report layouts through DefaultReportSerializer, resolves subreports by URL from an
 * in-memory IReportStorage with the ResolveSubreports extension, and checks
 * PersistentReportInfoSerializer and PredefinedReportsStore. MemoryStorage keeps layouts as
 * serialized bytes keyed by id and logs every Load, so the tests see which subreport URLs were
 * fetched and in what order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Xpf.Native;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    public class ReportStorageTests
    {
        // A storage over named layouts, as a host would keep them.
        class MemoryStorage : IReportStorage
        {
            /// <summary>
            /// Keys are report ids, which subreports use as their ReportSourceUrl.
            /// </summary>
            public readonly Dictionary<string, byte[]> Layouts = new Dictionary<string, byte[]>();
            public List<string> Loaded = new List<string>();
            public string OpenAnswer;
            public bool CanOpenAnswer = true;
            public XtraReport NewReport;
            public bool CanCreateNew() => true;
            public XtraReport CreateNew() => NewReport;
            public XtraReport CreateNewSubreport() => null;
            public bool CanOpen() => CanOpenAnswer;
            public string Open(IReportDesignerUI designer) => OpenAnswer;
            public XtraReport Load(string reportID, IReportSerializer serializer)
            {
                Loaded.Add(reportID);
                byte[] data;
                // An unknown id gives null; the subreport tests expect ResolveSubreports to report
                // that as InvalidOperationException.
                return Layouts.TryGetValue(reportID, out data) ? serializer.Load(data) : null;
            }
            public string Save(string reportID, IReportProvider provider, bool saveAs, string title, IReportDesignerUI designer)
            {
                // Save As, or a report without an id, is stored under its title plus .repx;
                // otherwise the existing id is overwritten.
                var id = saveAs || reportID == null ? title + ".repx" : reportID;
                Layouts[id] = new DefaultReportSerializer().Save(provider.GetReport());
                return id;
            }
            public string GetErrorMessage(Exception exception) => null;
        }

        /// <summary>
        /// Gives a report a hidden int parameter valued 7 and one subreport pointing at url, so a
        /// round trip can check both.
        /// </summary>
        static XtraReport ReportWithSubreport(string name, string url)
        {
            var report = new XtraReport { Name = name, DataMember = "Query" };
            report.Parameters.Add(new Parameter { Name = "Company", Type = typeof(int), Value = 7, Visible = false });
            report.Controls.Add(new XRSubreport { Name = "sub", ReportSourceUrl = url });
            return report;
        }

        [Fact]
        public void SavedLayoutLoadsBackWithParametersAndSubreports()
        {
            IReportSerializer serializer = new DefaultReportSerializer();
            var loaded = serializer.Load(serializer.Save(ReportWithSubreport("Hours", "detail")));

            Assert.Equal("Hours", loaded.Name);
            Assert.Equal("Query", loaded.DataMember);
            var p = loaded.Parameters.Single();
            Assert.Equal(7, p.Value);
            Assert.False(p.Visible);
            Assert.Equal("detail", loaded.AllControls<XRSubreport>().Single().ReportSourceUrl);
        }

        [Fact]
        public void LayoutWithLoadErrorsIsRefused()
        {
            // The layout names a control type that cannot be found; Deserialize gathers such load
            // errors into one AggregateException instead of returning a partial report.
            var xml = "<XtraReportsLayoutSerializer ControlType=\"DevExpress.XtraReports.UI.XtraReport\">" +
                      "<Controls><Item ControlType=\"Nowhere.Control\" /></Controls></XtraReportsLayoutSerializer>";
            var e = Assert.Throws<AggregateException>(() => DefaultReportSerializer.Deserialize(System.Text.Encoding.UTF8.GetBytes(xml)));
            Assert.IsType<TypeLoadException>(e.InnerExceptions.Single());
        }

        [Fact]
        public void SubreportsResolveFromStorageAndAFailureLeavesAnEmptyReport()
        {
            var storage = new MemoryStorage();
            var serializer = new DefaultReportSerializer();
            // The detail layout itself points at missing, so resolving Main goes two levels deep:
            // detail loads, then missing fails.
            storage.Layouts["detail"] = serializer.Save(ReportWithSubreport("Detail", "missing"));
            var report = ReportWithSubreport("Main", "detail");
            var failures = new List<ReportStorageSubreportLoadFailedEventArgs>();

            // The handler collects each failure and turns off its error message.
            storage.ResolveSubreports(report, serializer, e => { failures.Add(e); e.ShowErrorMessage = false; });

            var detail = report.AllControls<XRSubreport>().Single().ReportSource;
            Assert.Equal("Detail", detail.Name);
            Assert.Equal("detail", detail.SourceUrl);
            var missing = detail.AllControls<XRSubreport>().Single().ReportSource;
            Assert.Equal("missing", missing.SourceUrl);
            // A subreport that fails to load still gets a report, carrying its URL but no
            // controls.
            Assert.Empty(missing.Controls);
            Assert.IsType<InvalidOperationException>(failures.Single().Exception);
            Assert.Equal("missing", failures.Single().ReportSourceUrl);

            // Resolved subreports are not loaded again.
            storage.ResolveSubreports(report, serializer, e => e.ShowErrorMessage = false);
            // The second pass adds no loads: detail is not fetched again, and neither is missing,
            // which now holds its empty report.
            Assert.Equal(new[] { "detail", "missing" }, storage.Loaded);
        }

        [Fact]
        public void SubreportFailureRethrowsWhenTheHandlerAsks()
        {
            var storage = new MemoryStorage();
            // With Rethrow set, the load failure escapes ResolveSubreports instead of leaving an
            // empty report.
            Assert.Throws<InvalidOperationException>(() =>
                storage.ResolveSubreports(ReportWithSubreport("Main", "missing"), new DefaultReportSerializer(), e => e.Rethrow = true));
        }

        [Fact]
        public void ReportInfoKeepsKeyAndNameAndReadsNothingFromEmptyOrDamagedState()
        {
            var serializer = new PersistentReportInfoSerializer();
            // Key and Name survive a save and load.
            var info = serializer.Load(serializer.Save(new ReportInfo("r1", true) { Name = "Hours" }));
            Assert.Equal("r1", info.Key);
            Assert.Equal("Hours", info.Name);
            Assert.False(info.IsReadOnly);   // restored entries are never read-only

            // Saving null, or loading bytes that are not a saved entry, both read back as null
            // instead of throwing.
            Assert.Null(serializer.Load(serializer.Save(null)));
            Assert.Null(serializer.Load(new byte[] { 1, 2, 3 }));
        }

        public class ProjectHours : XtraReport { }

        [Fact]
        public void PredefinedReportsAreMadeFreshByNameAndListedReadOnly()
        {
            var store = new PredefinedReportsStore(new PredefinedReportCollection { new PredefinedReport { ReportName = "Hours", Type = typeof(ProjectHours) } });
            var first = store.GetItem("Hours");
            Assert.IsType<ProjectHours>(first);
            // GetItem creates a new instance on each call, so two calls never share a report; an
            // unknown name gives null.
            Assert.NotSame(first, store.GetItem("Hours"));
            Assert.Null(store.GetItem("Other"));
            Assert.Equal(new[] { "Hours" }, store.GetKeys());
            // Predefined entries report read-only metadata, and an unknown name gives none.
            Assert.True(store.GetMetadata("Hours").IsReadOnly);
            Assert.Null(store.GetMetadata("Other"));
        }
    }
}
