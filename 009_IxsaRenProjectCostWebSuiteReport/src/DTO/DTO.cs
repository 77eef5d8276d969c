/*
 * Plain data carriers passed between the services and controllers. Company turns a null id or name
 * into an empty string. Report describes one entry in a report list. AuthTokenResponse pairs a JWT
 * with its refresh token.
 */
namespace IxsaRen.ProjectCost.WebSuite.Reporting.DTO
{
    public class Company
    {
        public Company(string companyID, string companyName)
        {
            CompanyID = companyID ?? "";
            CompanyName = companyName ?? "";
        }

        public string CompanyID { get; set; }
        public string CompanyName { get; set; }
    }

    public class Report
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string ReportDescription { get; set; }
    }

    public class AuthTokenResponse
    {
        public string JWT { get; set; }
        public string RefreshToken { get; set; }
    }
}
