namespace IxsaRen.Reporting.WebSuite.DTO
{
    public class Report
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string ReportDescription { get; set; }
    }

    /// <summary>
    /// Holds the token pair. LoginResponse carries the same pair as Token and RefreshToken.
    /// </summary>
    public class AuthTokenResponse
    {
        public string JWT { get; set; }
        public string RefreshToken { get; set; }
    }
}
