namespace IxsaRen.ProjectCost.WebSuite.Reporting.Models
{
    /// <summary>
    /// The "App" section of appsettings.json (written by the Reporting Web Suite setup).
    /// </summary>
    public class AppConfig
    {
        public int SqlCommandTimeout { get; set; }
        public bool UseWindowsAuthentication { get; set; }
        public string SqlServer { get; set; }
        public string SystemDatabase { get; set; }
    }
}
