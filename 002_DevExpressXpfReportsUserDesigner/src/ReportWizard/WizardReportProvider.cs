/*
 * Picks the report the wizard works on. NewReport is the original report when one is given,
 * otherwise a new report from the storage, otherwise the library's default report.
 */
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	public class WizardReportProvider : IWizardReportProvider {
		public WizardReportProvider(XtraReport originalReport) : this(originalReport, null) { }
		public WizardReportProvider(XtraReport originalReport, IReportStorage reportStorage) {
			OriginalReport = originalReport;
			ReportStorage = reportStorage;
			// With an original report, NewReport is that same instance, so building the wizard's
			// result changes the original report in place.
			NewReport = OriginalReport ?? reportStorage.With(x => x.CreateNew()) ?? XtraReport.GetDefaultReport();
		}

		public XtraReport NewReport { get; private set; }
		public IReportStorage ReportStorage { get; private set; }
		public XtraReport OriginalReport { get; private set; }
	}
}
