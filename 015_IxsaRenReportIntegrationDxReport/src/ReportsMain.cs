/*
 * Stores a user id and a report name for a caller and opens that report by name through JaldeLor.
 * Load hooks a process-wide handler that logs unhandled exceptions from matching assemblies.
 */
using IxsaRen.ReportIntegration.DxReporting.Errors;
using System;

namespace IxsaRen.ReportIntegration.DxReporting
{
    public class ReportsMain
    {
        public string UserID { get; set; }

        public string ReportName { get; set; }

        public ReportsMain(string UserID)
        {
            this.UserID = UserID;
        }

        public Response LoadReportsModule()
        {
            return new Response();
        }

        /// <summary>
        /// Each call adds the handler again, so calling Load twice logs each matching exception
        /// twice.
        /// </summary>
        public static void Load()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
        }

        public static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception ex = (Exception)args.ExceptionObject;
            if (ex == null)
                return;

            if (ex.TargetSite.DeclaringType == null)
                return;

            var assembly = ex.TargetSite.DeclaringType.Assembly;
            if (assembly.FullName.Contains("DevExpress") || assembly.FullName.Contains("DxReporting"))
                LogErrors.LogException(ex);
        }

        /// <summary>
        /// Search for and open report based ona saved report name.
        /// </summary>
        /// <returns></returns>
        public Response OpenReport()
        {
            // Set ReportName first, because the lookup goes by name rather than by id.
            return JaldeLor.OpenReport(ReportName, JaldeLor.RetrieveReportBy.NAME);
        }
    }
}
