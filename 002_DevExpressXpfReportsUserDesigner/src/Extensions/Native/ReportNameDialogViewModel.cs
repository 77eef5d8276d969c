/*
 * Backs the rename-report dialog. Under the POCO view-model convention, a change to Name calls
 * OnNameChanged, which rebuilds the localized confirmation message and sets whether OK is enabled.
 * OK and Cancel record the outcome in IsOK and then run the supplied close callback.
 */
using System;
using System.Text;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions.Native {
    [POCOViewModel]
    public class ReportNameDialogViewModel : BindableBase {
        Action close;
        public bool IsOK { get; private set; }
        public ReportNameDialogViewModel(Action close) {
            this.close = close;
        }
        public virtual string Name { get; set; }
        protected void OnNameChanged() {
            AreYouSureMessage = string.Format(PrintingLocalizer.GetString(PrintingStringId.ReportDesigner_RenameReportDialogQuestion), Name);
            // OK stays disabled for null, empty or whitespace-only names such as "  ".
            IsOKEnabled = !string.IsNullOrWhiteSpace(Name);
        }
        public virtual bool IsOKEnabled { get; set; }
        public void OK() {
            IsOK = true;
            close();
        }
        public void Cancel() {
            IsOK = false;
            close();
        }
        public string AreYouSureMessage {
            get { return GetProperty(() => AreYouSureMessage); }
            set { SetProperty(() => AreYouSureMessage, value); }
        }
    }
}
