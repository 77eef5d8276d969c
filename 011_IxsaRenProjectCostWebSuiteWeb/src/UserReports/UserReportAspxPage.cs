using System.Web.UI.HtmlControls;

namespace IxsaRen.ProjectCost.WebSuite.Web.UserReports
{
    /// <summary>
    /// The base that 003's compiled ~/UserReports/UserReport.aspx names: the report page of 011
    /// (Web.UserReportAspxPage), whose ReportBody the compiled page's "reportBody" div is.
    /// </summary>
    public class UserReportAspxPage : Web.UserReportAspxPage
    {
        protected HtmlGenericControl reportBody
        {
            get { return ReportBody; }
            set { ReportBody = value; }
        }
    }
}
