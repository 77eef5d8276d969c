/*
 * Saves a report layout as XML and loads a report back, to and from a stream or a byte array. The
 * interface methods forward to the static ones, and the byte-array overloads wrap the data in a
 * MemoryStream and reuse the stream versions.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class DefaultReportSerializer : IReportSerializer {
		public void Save(Stream stream, XtraReport report) {
			Serialize(stream, report);
		}
		public XtraReport Load(Stream stream) {
			return Deserialize(stream);
		}
		public static void Serialize(Stream stream, XtraReport report) {
			Guard.ArgumentNotNull(report, "report");
			report.SaveLayoutToXml(stream);
		}
		public static byte[] Serialize(XtraReport report) {
			using(System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
				Serialize(stream, report);
				return stream.ToArray();
			}
		}
		public static XtraReport Deserialize(Stream stream) {
			var source = Tracer.GetSource("DXperience.Reporting");
			XtraReport report = null;
			// Loading runs under the exception listener with the reporting trace source; if
			// anything was collected, it is all thrown together as an AggregateException instead
			// of returning the report.
			var exceptions = ExceptionListener.DoAndCollectExceptions(() => {
				report = XtraReport.FromStream(stream, true);
			}, source);
			if(exceptions.Any())
				throw new AggregateException(exceptions);
			return report;
		}
		public static XtraReport Deserialize(byte[] data) {
			using(var stream = new System.IO.MemoryStream(data)) {
				return Deserialize(stream);
			}
		}
	}
}
