/*
 * Adds byte-array overloads to IReportSerializer by wrapping the data in memory streams.
 */
using System.IO;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public static class ReportSerializerExtensions {
        public static XtraReport Load(this IReportSerializer serializer, byte[] data) {
            Guard.ArgumentNotNull(serializer, "serializer");
            return serializer.Load(new MemoryStream(data));
        }
        public static byte[] Save(this IReportSerializer serializer, XtraReport report) {
            Guard.ArgumentNotNull(serializer, "serializer");
            MemoryStream stream = new MemoryStream();
            serializer.Save(stream, report);
            // ToArray copies the whole written content, whatever the stream's position is after
            // Save.
            return stream.ToArray();
        }
    }
}
