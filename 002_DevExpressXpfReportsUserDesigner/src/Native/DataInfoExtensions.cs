/*
 * Builds a data member path from a data browsing node, prefixing members of the parameters source
 * with "Parameters.", so that "P1" becomes "Parameters.P1".
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using DevExpress.Data.Browsing;
	using DevExpress.XtraReports.Native.Parameters;

	public static class DataInfoExtensions {
		public static string GetFullDataMember(this DataInfo node) {
			object source = node.Source;
			string member = node.Member;
			if(source is ParametersDataSource) return "Parameters." + member;
			return member;
		}
	}
}
