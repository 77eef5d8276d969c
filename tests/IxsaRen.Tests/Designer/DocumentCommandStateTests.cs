/*
 * Checks how ReportDesignerDocumentStore and the documents it makes decide whether New, Open, Save
 * and Close may run and what they send to a scripted IReportStorage. Each test builds a fresh
 * Storage, changes its answer fields between steps, and reads back the calls it recorded in Saves.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.XtraReports.UI;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // The state the designer's New/Open/Save/Close commands read from its documents and storage.
    public class DocumentCommandStateTests
    {
        /// <summary>
        /// Scripted storage: the public fields set what each query answers, and Saves records each
        /// Save call as the id, or the title when there is no id, with "as:" in front for Save As.
        /// </summary>
        class Storage : IReportStorage
        {
            public bool CanOpenAnswer = true, CanCreateAnswer = true;
            public string OpenAnswer = "a.repx";
            public List<string> Saves = new List<string>();
            /// <summary>
            /// A known id comes back unchanged; Save passes null for Save As, so a new or saved-as
            /// report is given new.repx.
            /// </summary>
            public Func<string, string> SaveAnswer = id => id ?? "new.repx";
            public bool CanCreateNew() => CanCreateAnswer;
            public XtraReport CreateNew() => null;
            public XtraReport CreateNewSubreport() => null;
            public bool CanOpen() => CanOpenAnswer;
            public string Open(IReportDesignerUI designer) => OpenAnswer;
            /// <summary>
            /// Only a.repx loads; any other id gives null, which the Open test expects to surface
            /// as InvalidOperationException.
            /// </summary>
            public XtraReport Load(string reportID, IReportSerializer serializer) => reportID == "a.repx" ? new XtraReport { Name = "A" } : null;
            public string Save(string reportID, IReportProvider provider, bool saveAs, string title, IReportDesignerUI designer)
            {
                // The call is recorded before the report check, so a save that then fails still
                // appears in Saves.
                Saves.Add((saveAs ? "as:" : "") + (reportID ?? title));
                // A provider with no report makes the storage throw, like a real storage error.
                if (provider.GetReport() == null) throw new InvalidOperationException();
                return SaveAnswer(saveAs ? null : reportID);
            }
            public string GetErrorMessage(Exception exception) => "storage says no";
        }

        /// <summary>
        /// Only the storage factory is real; the first argument is null and the third factory
        /// returns null in every test here.
        /// </summary>
        static ReportDesignerDocumentStore Store(Storage storage) => new ReportDesignerDocumentStore(null, () => storage, () => null);

        [Fact]
        public void NewDocumentMustBeSavedAsAndThenOnlyAfterChanges()
        {
            var storage = new Storage();
            var store = Store(storage);
            // A new report has no id, so its first save must go through Save As, and the id the
            // storage returns becomes ReportID.
            var doc = store.New();
            Assert.NotNull(doc.Report);  // a storage that creates nothing still gives an empty report
            Assert.True(doc.CanSave);

            Assert.True(doc.Save());
            Assert.Equal(new[] { "as:" }, storage.Saves);
            Assert.Equal("new.repx", doc.ReportID);
            Assert.False(doc.CanSave);

            // Once saved, CanSave comes back only with new changes, and that save reuses the id
            // without Save As.
            doc.HasChanges = true;
            Assert.True(doc.Save());
            Assert.Equal("new.repx", storage.Saves[1]);

            storage.CanCreateAnswer = false;
            Assert.Null(store.New());
        }

        [Fact]
        public void OpenAsksTheStorageForAReportAndRefusesWhenItCannotOpen()
        {
            var storage = new Storage();
            // With no id, Open asks the storage's Open for one and then loads that id.
            var doc = Store(storage).Open((string)null);
            Assert.Equal("a.repx", doc.ReportID);
            Assert.Equal("A", doc.Report.Name);
            Assert.False(doc.CanSave);

            // A null answer from the storage gives no document, while a named id that loads
            // nothing throws.
            storage.OpenAnswer = null;
            Assert.Null(Store(storage).Open((string)null));
            Assert.Throws<InvalidOperationException>(() => Store(storage).Open("gone.repx"));
            // CanOpen false refuses even an id that would load.
            storage.CanOpenAnswer = false;
            Assert.Null(Store(storage).Open("a.repx"));
        }

        [Fact]
        public void ClosingAChangedDocumentFollowsTheAnswer()
        {
            var storage = new Storage();
            var store = Store(storage);
            var closed = new List<ReportDesignerDocument>();
            // Closed hears of each document that closes; ConfirmSave answers null to cancel and
            // true to save first.
            store.Closed = closed.Add;
            bool? answer = null;
            store.ConfirmSave = d => answer;
            var doc = store.Open("a.repx");
            doc.HasChanges = true;

            Assert.False(doc.Close());            // cancelled
            answer = true;
            Assert.True(doc.Close());             // saved, then closed
            Assert.Equal(new[] { "a.repx" }, storage.Saves);
            Assert.Equal(new[] { doc }, closed);
            Assert.False(doc.CanSave);

            var other = store.Open("a.repx");
            other.HasChanges = true;
            // Passing false skips ConfirmSave, so nothing new is saved.
            Assert.True(other.Close(false));      // no prompt: changes dropped
            Assert.Single(storage.Saves);
        }

        [Fact]
        public void FailedSaveRethrowsUnlessTheHandlerKeepsIt()
        {
            // Every save throws from the storage, and with no handler Save lets the exception out.
            var storage = new Storage { SaveAnswer = id => throw new InvalidOperationException("disk full") };
            var doc = Store(storage).Open("a.repx");
            Assert.Throws<InvalidOperationException>(() => doc.Save());

            string message = null;
            // The handler gets the storage's GetErrorMessage text, and clearing Rethrow turns the
            // failure into a false result.
            doc.SaveFailed += (s, e) => { message = e.ErrorMessage; e.Rethrow = false; };
            Assert.False(doc.SaveAs());
            Assert.Equal("storage says no", message);
        }
    }
}
