/*
 * Holds one public static string field; it is not readonly, so any code can reassign it.
 */
namespace IxsaRen.Reporting.WebSuite.Shared {
	public static class Constants {
		public static string WEB_SUITE_SQL_LOGIN_PREFIX = "IxsaRenReporting_";
	}
}
