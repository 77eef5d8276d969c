/*
 * Holds a report's Key, which is fixed at construction, together with a settable Name and
 * IsReadOnly flag.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    public class ReportInfo {
        public ReportInfo(string key, bool isReadOnly) {
            Key = key;
            IsReadOnly = isReadOnly;
        }
        public string Key { get; private set; }
        public string Name { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
