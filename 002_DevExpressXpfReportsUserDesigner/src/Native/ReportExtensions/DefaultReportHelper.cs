/*
 * Creates XtraReport's default report and sets its font to DefaultFont, Arial at 9.75 points.
 */
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions
{
    public static class DefaultReportHelper
    {
        /// <summary>
        /// A single Font instance is shared by every report created here.
        /// </summary>
        public static Font DefaultFont = new Font("Arial", 9.75f);

        public static XtraReport CreateReport()
        {
            var report = XtraReport.GetDefaultReport();
            report.Font = DefaultFont;
            return report;
        }

        public static void ApplyDefaultFontIfNeeded(XtraReport report)
        {
        }
    }
}
