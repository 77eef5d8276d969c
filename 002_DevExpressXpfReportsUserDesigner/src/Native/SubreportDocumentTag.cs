/*
 * Immutable pair of a tag object and a source object. Both are set only by the constructor and
 * exposed read-only.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SubreportDocumentTag {
		readonly object tag;
		readonly object source;
		public SubreportDocumentTag(object tag, object source) {
			this.tag = tag;
			this.source = source;
		}
		public object Tag { get { return tag; } }
		public object Source { get { return source; } }
	}
}
