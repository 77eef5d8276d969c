/*
 * Adds helpers to IReportStorage that swap null results for defaults or exceptions.
 * ResolveSubreports walks every subreport in a report, loads the one its URL names from storage,
 * resolves that report's own subreports too, and binds the result. Load errors are reported
 * through an optional callback and a message box. A subreport that fails to load gets an empty
 * report in its place.
 */
using System;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public static class ReportStorageExtensions {
        public static XtraReport CreateNewOrDefault(this IReportStorage storage) {
            Guard.ArgumentNotNull(storage, "storage");
            // A null from CreateNew gives a new empty XtraReport, so callers never get null.
            return storage.CreateNew() ?? new XtraReport();
        }
        public static XtraReport CreateNewSubreportOrDefault(this IReportStorage storage) {
            Guard.ArgumentNotNull(storage, "storage");
            return storage.CreateNewSubreport() ?? new XtraReport();
        }
        public static string GetErrorMessageOrDefault(this IReportStorage storage, Exception exception) {
            Guard.ArgumentNotNull(storage, "storage");
            // When the storage gives no message for the exception, the exception's inner error
            // message is used.
            return storage.GetErrorMessage(exception) ?? Native.ExceptionHelper.GetInnerErrorMessage(exception);
        }
        public static XtraReport LoadOrFail(this IReportStorage storage, string reportID, IReportSerializer designerReportSerializer) {
            Guard.ArgumentNotNull(storage, "storage");
            var result = storage.Load(reportID, designerReportSerializer);
            if (result == null) {
                // A null load result is turned into an exception, so ResolveSubreports handles
                // "not found" the same way as a load error.
                throw new InvalidOperationException();
            }
            return result;
        }
        public static void ResolveSubreports(this IReportStorage storage, XtraReport report, IReportSerializer designerReportSerializer, Action<ReportStorageSubreportLoadFailedEventArgs> onLoadError = null) {
            Guard.ArgumentNotNull(storage, "storage");
            foreach (var subreport in report.AllControls<XRSubreport>()) {
                // Skips subreports with no URL, and those already bound to a source whose
                // SourceUrl matches exactly (ordinal comparison), so a resolved subreport is not
                // loaded again.
                if (string.IsNullOrEmpty(subreport.ReportSourceUrl) || subreport.ReportSource != null && string.Equals(subreport.ReportSourceUrl, subreport.ReportSource.SourceUrl, StringComparison.Ordinal))
                    continue;
                XtraReport reportSource;
                try {
                    reportSource = storage.LoadOrFail(subreport.ReportSourceUrl, designerReportSerializer);
                    // The recursion handles nested subreports. Their errors are dealt with at
                    // their own level, and only a rethrow reaches this catch.
                    storage.ResolveSubreports(reportSource, designerReportSerializer, onLoadError);
                }
                catch (Exception e) {
                    // Defaults here differ from the base class: do not rethrow, and do show the
                    // message. The onLoadError callback may change either flag, the text, or the
                    // message box service.
                    var eventArgs = new ReportStorageSubreportLoadFailedEventArgs(e, subreport.ReportSourceUrl) {
                        Rethrow = false,
                        ShowErrorMessage = true,
                        ErrorMessage = storage.GetErrorMessageOrDefault(e)
                    };
                    if (onLoadError != null)
                        onLoadError(eventArgs);
                    if (eventArgs.Rethrow)
                        throw;
                    if (eventArgs.ShowErrorMessage) {
                        var showMessageBox = eventArgs.MessageBoxService ?? (x => x(new DevExpress.Xpf.Core.DXMessageBoxService()));
                        showMessageBox(x => x.ShowMessage(eventArgs.ErrorMessage, "Error", MessageButton.OK, MessageIcon.Error));
                    }
                    // A subreport that failed to load is given an empty report, so it still has a
                    // source and the loop goes on.
                    reportSource = new XtraReport();
                }
                // The URL is stamped on the source so that a later pass sees a match and skips
                // this subreport.
                reportSource.SourceUrl = subreport.ReportSourceUrl;
                subreport.ReportSource = reportSource;
            }
        }
    }
}
