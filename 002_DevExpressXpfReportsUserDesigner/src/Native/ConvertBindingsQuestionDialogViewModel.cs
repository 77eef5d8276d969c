/*
 * Supplies the text for a dialog that asks whether to convert a report's bindings. It provides a
 * localized message formatted with the report name, a fixed help link and localized link text. The
 * report name must be non-empty, and the message is set once in the constructor.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ConvertBindingsQuestionDialogViewModel : ImmutableObject {
        public string Message { get; private set; }
        public string LinkUrl { get { return "https://help.example/report-designer/binding-report-elements-using-binding-expressions.html"; } }
        public string LinkText { get { return ReportStringId.PleaseFollowTheLink.GetString(); } }

        public ConvertBindingsQuestionDialogViewModel(string reportName) {
            Guard.ArgumentIsNotNullOrEmpty(reportName, "reportName");
            Message = string.Format(ReportStringId.ConvertBindingsOnDesignerHost_MessageFormat.GetString(), reportName);
        }
    }
}
