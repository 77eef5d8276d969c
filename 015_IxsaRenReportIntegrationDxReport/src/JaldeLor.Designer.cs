using DevExpress.DataAccess.Sql;
using DevExpress.Xpf.Core;
using IxsaRen.ReportIntegration.DexAssembly;
using IxsaRen.ReportIntegration.DxReporting.Errors;
using IxsaRen.ReportIntegration.DxReporting.Services;
using IxsaRen.ReportIntegration.DxReporting.Views;
using Response = IxsaRen.ReportIntegration.DxReporting.Errors.Response;
using System;
using System.Linq;
using System.Windows;

/// <summary>
/// Use 'JaldeLor' for integration manipulation from other applications.
/// </summary>
namespace IxsaRen.ReportIntegration.DxReporting
{
    public static class JaldeLor
    {
        public enum RetrieveReportBy
        {
            ID,
            NAME,
        }
        private static Window activeWindow;
        internal static Views.PCReportDesigner DesignerWindow { get; set; }
        internal static Views.ReportManager ReportManager { get; set; }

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

        public static void Load()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            ApplicationThemeHelper.UseDefaultSvgImages = true;
            // ReSharper disable once LocalizableElement
            ApplicationThemeHelper.ApplicationThemeName = "Office2016White";
            SqlDataSource.AllowCustomSqlQueries = true;
            DesignerWindow = new Views.PCReportDesigner();
        }

        public static Response OpenReport(string reportId)
        {
            try
            {
                var xtrReport = ReportService.GetDbReportById(reportId);
                var win = new Views.ReportViewer(xtrReport);
                win.Show();
                return new Response();

            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                return new Response(ex.Message, ex);
            }
        }

        public static Response OpenReport(string report, RetrieveReportBy retrievalMethod)
        {
            try
            {
                DevExpress.XtraReports.UI.XtraReport xtraReport = null;

                switch (retrievalMethod)
                {
                    case RetrieveReportBy.ID:
                        xtraReport = ReportService.GetDbReportById(report);
                        break;
                    case RetrieveReportBy.NAME:
                        xtraReport = ReportService.GetDbReportByName(report);
                        break;
                }

                if (xtraReport == null)
                {
                    return new Response("Error opening report. See PC Error Log for details.");
                }

                var win = new Views.ReportViewer(xtraReport);
                win.Show();

                return new Response();
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                return new Response(ex.Message, ex);
            }
        }

        public static Window OpenReportManager()
        {
            try
            {
                var winMgr = new Views.ReportManager();

                ReportManager = winMgr;
                activeWindow = winMgr;
                activeWindow.ShowInTaskbar = true;
                // Window needs to be centered at startup to avoid going off the screen
                //because saved location on main screen is often off on second display.
                activeWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                activeWindow.Show();

                return activeWindow;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                return null;
            }
        }

        public static Window OpenWindow()
        {
            try
            {
                if (activeWindow?.IsVisible == true)
                {
                    // if the form is minimized, restore it to its normal size
                    if (activeWindow.WindowState == WindowState.Minimized)
                    {
                        activeWindow.WindowState = WindowState.Normal;
                    }

                    // bring the form to the front, and give it the focus
                    activeWindow.Activate();
                }
                else
                {
                    var winMgr = new Views.ReportManager();
                    ReportManager = winMgr;
                    activeWindow = winMgr;
                    activeWindow.Closed += (s, e) => { activeWindow = null; };
                    activeWindow.Show();
                }
                return activeWindow;
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
                return null;
            }
        }

        public static void ActivateWindow()
        {
            try
            {
                if (activeWindow?.IsVisible == true)
                {
                    // if the form is minimized, restore it to its normal size
                    if (activeWindow.WindowState == WindowState.Minimized)
                    {
                        activeWindow.WindowState = WindowState.Normal;
                    }

                    // bring the form to the front, and give it the focus
                    activeWindow.Activate();
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogException(ex);
            }
        }
    }
}
