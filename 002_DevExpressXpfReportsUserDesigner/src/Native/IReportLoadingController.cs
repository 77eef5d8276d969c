/*
 * Pairs a check on whether a stream and source string can be loaded with loading an XtraReport
 * from them.
 */
using System.IO;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public interface IReportLoadingController {
		bool CanLoadReport(Stream stream, string reportSource);
		XtraReport LoadReport(Stream stream, string reportSource);
	}
}
