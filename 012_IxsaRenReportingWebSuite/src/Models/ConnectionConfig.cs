namespace IxsaRen.Reporting.WebSuite.Models
{
    /// <summary>
    /// The "ConnectionStrings" section: the encrypted secret of the web suite's SQL login.
    /// </summary>
    public class ConnectionConfig
    {
        public string ProjectCostWebSuite { get; set; }
    }
}
