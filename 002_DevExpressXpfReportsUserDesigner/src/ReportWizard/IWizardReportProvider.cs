/*
 * Exposes two read-only XtraReport instances, an original report and a new one.
 */
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	public interface IWizardReportProvider {
		XtraReport OriginalReport { get; }
		XtraReport NewReport { get; }
	}
}
