namespace IxsaRen.Reporting.WebSuite.Models
{
    /// <summary>
    /// A company the user may open; its ID is also the name of the company database.
    /// </summary>
    public class Company
    {
        public string CompanyID { get; set; }
        public string CompanyName { get; set; }
    }
}
