// The designer's storage contracts, which 002's storage helpers and commands and 015's ReportStorage use
// but the copy lacks; written from those callers.
using System;
using System.IO;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public interface IReportSerializer {
        void Save(Stream stream, XtraReport report);
        XtraReport Load(Stream stream);
    }
    public interface IReportProvider {
        XtraReport GetReport();
    }
    // The designer's UI services that storages, commands and editors show their dialogs through.
    public interface IReportDesignerUI {
        void DoWithMessageBoxService(Action<DevExpress.Mvvm.IMessageBoxService> action);
        void DoWithOpenFileDialogService(Action<DevExpress.Mvvm.IOpenFileDialogService> action);
        void DoWithSaveFileDialogService(Action<DevExpress.Mvvm.ISaveFileDialogService> action);
        // How reports are read and written (the report loading controller reads through it).
        IReportSerializer ReportSerializer { get; }
    }
    public interface IReportStorage {
        bool CanCreateNew();
        XtraReport CreateNew();
        XtraReport CreateNewSubreport();
        bool CanOpen();
        string Open(IReportDesignerUI designer);
        XtraReport Load(string reportID, IReportSerializer designerReportSerializer);
        string Save(string reportID, IReportProvider reportProvider, bool saveAs, string reportTitle, IReportDesignerUI designer);
        string GetErrorMessage(Exception exception);
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    // The designer UI as the commands see it: the public services plus the report wizard's dialog.
    public interface INativeReportDesignerUI : IReportDesignerUI {
        void DoWithWizardDialogService(Action<DevExpress.Mvvm.IDialogService> action);
        // The dialog templates (page setup, chart series, ...) the commands show.
        IReportDesignerResourceProvider ResourceProvider { get; }
    }
    public interface IReportDesignerDocumentEventArgs {
        ReportDesignerDocument Document { get; }
    }
    public static class ExceptionHelper {
        public static string GetInnerErrorMessage(Exception exception) {
            var e = exception;
            while(e != null && e.InnerException != null)
                e = e.InnerException;
            return e == null ? string.Empty : e.Message;
        }
    }
}
