/*
 * Holds the shared prefix for SQL login names, as a reassignable static field.
 */
namespace IxsaRen.ProjectCost.WebSuite.Reporting.Shared
{
    public static class Constants
    {
        public static string WEB_SUITE_SQL_LOGIN_PREFIX = "ProjectCostWebSuite_";
    } 
}
