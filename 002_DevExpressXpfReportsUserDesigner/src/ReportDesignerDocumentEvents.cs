/*
 * Defines the event argument types that report designer documents and report storages pass to
 * handlers. Most of them carry the document they concern. The failure arguments carry the
 * exception and a message, and their writable flags let a handler choose what happens next:
 * whether to rethrow, show the message, or ask for a new file. The cancel arguments let a handler
 * stop an operation such as closing.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerDocumentCancelEventArgs : CancelEventArgs, IReportDesignerDocumentEventArgs {
        readonly ReportDesignerDocument document;
        /// <summary>
        /// The cancel flag starts as given, false by default, and handlers set Cancel to stop the
        /// operation.
        /// </summary>
        public ReportDesignerDocumentCancelEventArgs(ReportDesignerDocument document, bool cancel = false)
            : base(cancel) {
            this.document = document;
        }
        public ReportDesignerDocument Document { get { return document; } }
    }
    public class ReportDesignerDocumentClosingEventArgs : ReportDesignerDocumentCancelEventArgs {
        public ReportDesignerDocumentClosingEventArgs(ReportDesignerDocument document, bool cancel = false)
            : base(document, cancel) {
            // By default a close asks for confirmation when there are unsaved changes, and a
            // handler can set this to false to close without asking.
            ShowConfirmationMessageIfDocumentContainsUnsavedChanges = true;
        }
        public bool ShowConfirmationMessageIfDocumentContainsUnsavedChanges { get; set; }
    }
    public class ReportDesignerDocumentEventArgs : EventArgs, IReportDesignerDocumentEventArgs {
        readonly ReportDesignerDocument document;
        public ReportDesignerDocumentEventArgs(ReportDesignerDocument document) {
            this.document = document;
        }
        public ReportDesignerDocument Document { get { return document; } }
    }
    public abstract class ReportDesignerDocumentOperationFailedEventArgs : OperationFailedEventArgs, IReportDesignerDocumentEventArgs {
        readonly ReportDesignerDocument document;
        protected ReportDesignerDocumentOperationFailedEventArgs(ReportDesignerDocument document, Exception exception)
            : base(exception) {
            this.document = document;
        }
        public ReportDesignerDocument Document { get { return document; } }
    }
    public class ReportDesignerDocumentSubreportLoadFailedEventArgs : SubreportLoadFailedEventArgs, IReportDesignerDocumentEventArgs {
        readonly ReportDesignerDocument document;
        public ReportDesignerDocumentSubreportLoadFailedEventArgs(ReportDesignerDocument document, Exception exception, string reportSourceUrl) : base(exception, reportSourceUrl) {
            this.document = document;
        }
        public ReportDesignerDocument Document { get { return document; } }
    }
    public class ReportDesignerDocumentLoadFailedEventArgs : ReportDesignerDocumentOperationFailedEventArgs {
        readonly object source;
        public ReportDesignerDocumentLoadFailedEventArgs(ReportDesignerDocument document, Exception exception, object source)
            : base(document, exception) {
            this.source = source;
            // By default the open-file dialog is not offered after a failed load, and a handler
            // must set this to true to let the user pick another source.
            ShowOpenFileDialogToSelectNewSource = false;
        }
        public object Source { get { return source; } }
        public bool ShowOpenFileDialogToSelectNewSource { get; set; }
    }
    public class ReportDesignerDocumentSaveFailedEventArgs : ReportDesignerDocumentOperationFailedEventArgs {
        readonly object storage;
        public ReportDesignerDocumentSaveFailedEventArgs(ReportDesignerDocument document, Exception exception, object storage)
            : base(document, exception) {
            this.storage = storage;
            // By default the save-file dialog is not offered after a failed save, and a handler
            // must set this to true to let the user pick another storage.
            ShowSaveFileDialogToSelectNewStorage = false;
        }
        public object Storage { get { return storage; } }
        public bool ShowSaveFileDialogToSelectNewStorage { get; set; }
    }

    /// <summary>
    /// Base for failure arguments. The constructor's defaults are to rethrow and to show no
    /// message, and handlers may change the flags and the message text.
    /// </summary>
    public abstract class OperationFailedEventArgs : EventArgs {
        readonly Exception exception;
        protected OperationFailedEventArgs(Exception exception) {
            this.exception = exception;
            // The message is taken from the exception's inner error message rather than the top
            // exception's Message. A handler can replace this text before it is shown.
            ErrorMessage = ExceptionHelper.GetInnerErrorMessage(exception);
            Rethrow = true;
            ShowErrorMessage = false;
        }
        public Exception Exception { get { return exception; } }
        public string ErrorMessage { get; set; }
        public bool Rethrow { get; set; }
        public bool ShowErrorMessage { get; set; }
    }
    public abstract class SubreportLoadFailedEventArgs : OperationFailedEventArgs {
        /// <summary>
        /// The ReportSourceUrl of the subreport that failed to load, as passed by whoever raises
        /// the event.
        /// </summary>
        readonly string reportSourceUrl;
        protected SubreportLoadFailedEventArgs(Exception exception, string reportSourceUrl) : base(exception) {
            this.reportSourceUrl = reportSourceUrl;
        }
        public string ReportSourceUrl { get { return reportSourceUrl; } }
    }
    public class ReportStorageSubreportLoadFailedEventArgs : SubreportLoadFailedEventArgs {
        public ReportStorageSubreportLoadFailedEventArgs(Exception exception, string reportSourceUrl) : base(exception, reportSourceUrl) { }
        /// <summary>
        /// When set, it is given a callback that shows the error through an IMessageBoxService.
        /// ResolveSubreports falls back to a DXMessageBoxService when this is null.
        /// </summary>
        public Action<Action<IMessageBoxService>> MessageBoxService { get; set; }
    }
}
