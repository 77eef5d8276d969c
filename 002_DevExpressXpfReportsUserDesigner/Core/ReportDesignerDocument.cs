// A report open in the designer, and the rules that open, save and close it through IReportStorage;
// written from the callers in 002 (commands, document events, views) and 015 (PCReportDesigner).
using System;
using System.ComponentModel;
using System.Windows;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    // What the designer's panes and preview tell a document: its preview, and that its pane closes.
    interface IReportDesignerDocument {
        /// <summary>
        /// The preview sets Preview. The document's pane calls OnClosing and then OnClosed when it
        /// closes.
        /// </summary>
        DependencyObject Preview { get; set; }
        void OnClosing(CancelEventArgs e);
        void OnClosed();
    }
    public partial class ReportDesignerDocument : IReportProvider, IReportDesignerDocument {
        /// <summary>
        /// The store is shared by all documents of one designer. It supplies the storage, the UI
        /// passed to the storage, the save prompt, and the Closed callback.
        /// </summary>
        readonly ReportDesignerDocumentStore store;
        /// <summary>
        /// Only the store makes documents. A null reportID means the report has never been saved to
        /// the storage.
        /// </summary>
        internal ReportDesignerDocument(ReportDesignerDocumentStore store, XtraReport report, string reportID) {
            this.store = store;
            Report = report;
            ReportID = reportID;
        }
        public XtraReport Report { get; private set; }
        public string ReportID { get; private set; }
        bool hasChanges;
        public bool HasChanges {
            get { return hasChanges; }
            set {
                // CanSaveChanged is raised only when the flag really flips, so setting the same
                // value twice raises nothing.
                if(hasChanges == value)
                    return;
                hasChanges = value;
                CanSaveChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        // Raised when CanSave may have changed (the document was changed or saved).
        public event EventHandler CanSaveChanged;
        // The design surface the document is shown on (set by the view that shows it), and the report item at its root.
        // Kept untyped so the document's rules load without the WPF assemblies (the Mono test run has none).
        object diagram;
        public XRDiagramControl Diagram { get { return (XRDiagramControl)diagram; } set { diagram = value; } }
        public bool IsClosed { get; private set; }
        public ReportDesigner Designer { get { return store.DesignerUI as ReportDesigner; } }
        /// <summary>
        /// An unnamed report falls back to its ReportID, so saving it under a new ID can change the
        /// title.
        /// </summary>
        public string Title { get { return string.IsNullOrEmpty(Report.Name) ? ReportID : Report.Name; } }
        public DependencyObject Preview { get; private set; }
        public event EventHandler TitleChanged;
        public event EventHandler<ReportDesignerDocumentClosingEventArgs> Closing;
        public event EventHandler<ReportDesignerDocumentEventArgs> Closed;
        public event EventHandler<ReportDesignerDocumentSaveFailedEventArgs> SaveFailed;

        XtraReport IReportProvider.GetReport() { return Report; }

        /// <summary>
        /// A new document has HasChanges true and no ReportID, so it can be saved as soon as a
        /// storage is set. An unchanged, already saved document cannot be saved.
        /// </summary>
        public bool CanSave { get { return !IsClosed && store.Storage != null && (HasChanges || ReportID == null); } }
        public bool CanSaveAs { get { return !IsClosed && store.Storage != null; } }
        /// <summary>
        /// A document that has never been saved goes through the save-as path, so the storage can
        /// ask for a name.
        /// </summary>
        public bool Save() { return SaveCore(ReportID == null); }
        public bool SaveAs() { return SaveCore(true); }
        bool SaveCore(bool saveAs) {
            if(IsClosed)
                throw new InvalidOperationException("The document is closed.");
            try {
                // A null ID from the storage means the user cancelled. The method then returns
                // false and leaves ReportID and HasChanges as they were.
                var id = store.Storage.Save(ReportID, this, saveAs, Title, store.DesignerUI);
                if(id == null)
                    return false;
                // This is compared before ReportID is overwritten. Saving under the same ID raises
                // no TitleChanged.
                var titleChanged = ReportID != id;
                ReportID = id;
                HasChanges = false;
                if(titleChanged)
                    TitleChanged?.Invoke(this, EventArgs.Empty);
                return true;
            } catch(Exception e) {
                // SaveFailed handlers get the exception and the storage's error message. They can
                // set Rethrow to let the exception escape, and otherwise the save just returns
                // false.
                var args = new ReportDesignerDocumentSaveFailedEventArgs(this, e, store.Storage) { ErrorMessage = store.Storage.GetErrorMessageOrDefault(e) };
                SaveFailed?.Invoke(this, args);
                if(args.Rethrow)
                    throw;
                return false;
            }
        }
        /// <summary>
        /// Closing a closed document succeeds at once. A cancelled close returns false and leaves
        /// the document open and in the designer's list.
        /// </summary>
        public bool Close(bool showSaveChangesDialog = true) {
            if(IsClosed)
                return true;
            var e = new CancelEventArgs();
            OnClosing(e, showSaveChangesDialog);
            if(e.Cancel)
                return false;
            OnClosed();
            return true;
        }
        /// <summary>
        /// Closing handlers run first and can cancel the close or turn the prompt off. The prompt
        /// is asked only when it is on, there are unsaved changes and the store has ConfirmSave.
        /// </summary>
        void OnClosing(CancelEventArgs e, bool showSaveChangesDialog) {
            var closing = new ReportDesignerDocumentClosingEventArgs(this) { ShowConfirmationMessageIfDocumentContainsUnsavedChanges = showSaveChangesDialog };
            Closing?.Invoke(this, closing);
            if(closing.Cancel) {
                e.Cancel = true;
                return;
            }
            if(closing.ShowConfirmationMessageIfDocumentContainsUnsavedChanges && HasChanges && store.ConfirmSave != null) {
                var answer = store.ConfirmSave(this);
                // A null answer cancels the close. A true answer saves, and a failed or cancelled
                // save also cancels it. For example, if Yes is clicked and the save-as dialog is
                // dismissed, Save returns false and the document stays open. A false answer closes
                // the document without saving.
                e.Cancel = answer == null || answer == true && !Save();
            }
        }
        void OnClosed() {
            if(IsClosed)
                return;
            // IsClosed is set before the store's callback runs. A second call does nothing, and
            // later Save calls throw. The designer's Remove runs before the Closed event is
            // raised.
            IsClosed = true;
            store.Close(this);
            Closed?.Invoke(this, new ReportDesignerDocumentEventArgs(this));
        }
        DependencyObject IReportDesignerDocument.Preview { get { return Preview; } set { Preview = value; } }
        /// <summary>
        /// A pane close always allows the unsaved-changes prompt.
        /// </summary>
        void IReportDesignerDocument.OnClosing(CancelEventArgs e) { OnClosing(e, true); }
        void IReportDesignerDocument.OnClosed() { OnClosed(); }
    }

    // Opens and closes the designer's documents through its storage and serializer. It reaches the designer
    // only through the delegates it is given, so the rules run without a window.
    class ReportDesignerDocumentStore {
        /// <summary>
        /// These are called on each access, so a storage or serializer set on the designer after
        /// construction takes effect.
        /// </summary>
        readonly Func<IReportStorage> storage;
        readonly Func<IReportSerializer> serializer;
        internal ReportDesignerDocumentStore(IReportDesignerUI designerUI, Func<IReportStorage> storage, Func<IReportSerializer> serializer) {
            DesignerUI = designerUI;
            this.storage = storage;
            this.serializer = serializer;
        }
        public IReportStorage Storage { get { return storage(); } }
        /// <summary>
        /// With no serializer set, each access makes a fresh DefaultReportSerializer.
        /// </summary>
        public IReportSerializer Serializer { get { return serializer() ?? new DefaultReportSerializer(); } }
        public IReportDesignerUI DesignerUI { get; private set; }
        // Asked when a changed document closes with the prompt on: true saves, false drops, null cancels.
        public Func<ReportDesignerDocument, bool?> ConfirmSave { get; set; }
        public Action<ReportDesignerDocument> Closed { get; set; }

        /// <summary>
        /// With no storage, a new document is always allowed and is a plain XtraReport. With a
        /// storage, the storage decides.
        /// </summary>
        public bool CanCreateNew { get { return Storage == null || Storage.CanCreateNew(); } }
        public bool CanOpen { get { return Storage != null && Storage.CanOpen(); } }

        /// <summary>
        /// HasChanges starts true, so closing a new document prompts to save it. Its null ID makes
        /// its first Save a save-as.
        /// </summary>
        public ReportDesignerDocument New() {
            if(!CanCreateNew)
                return null;
            var report = Storage == null ? new XtraReport() : Storage.CreateNewOrDefault();
            return new ReportDesignerDocument(this, report, null) { HasChanges = true };
        }
        public ReportDesignerDocument Open(XtraReport report) {
            if(report == null)
                throw new ArgumentNullException("report");
            // Subreports are resolved only when there is a storage to load them from.
            if(Storage != null)
                Storage.ResolveSubreports(report, Serializer);
            return new ReportDesignerDocument(this, report, null);
        }
        public ReportDesignerDocument Open(string reportID) {
            if(!CanOpen)
                return null;
            // A null ID asks the storage's open dialog, and a null answer from the dialog cancels
            // the open. The report is loaded before its subreports are resolved through the same
            // serializer.
            if(reportID == null) {
                reportID = Storage.Open(DesignerUI);
                if(reportID == null)
                    return null;
            }
            var report = Storage.LoadOrFail(reportID, Serializer);
            Storage.ResolveSubreports(report, Serializer);
            return new ReportDesignerDocument(this, report, reportID);
        }
        public void Close(ReportDesignerDocument document) {
            // For a designer's documents this is the designer's Remove, which drops the document
            // and picks the next active one.
            Closed?.Invoke(document);
        }
    }
}
