/*
 * Thin instance wrapper that sends report loading and saving to the static
 * DefaultReportSerializer.
 */
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Native {
    class PersistentReportSerializer  {
        public XtraReport Load(byte[] bytes) {
            return Reports.UserDesigner.DefaultReportSerializer.Deserialize(bytes);
        }
        public byte[] Save(XtraReport report) {
            return Reports.UserDesigner.DefaultReportSerializer.Serialize(report);
        }
    }
}
