using System.Data.SqlClient;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    /// <summary>
    /// The reports SQL login made by the Reports Setup window. Its login and password are kept as
    /// system-wide values in de00490; the connection reads the host's SQL server and the current
    /// company database.
    /// </summary>
    public static class Reports
    {
        private const string SystemUserId = "\\SYSTEM\\";
        private const string LoginName = "Reports.LoginName";
        private const string LoginPassword = "Reports.LoginPassword";

        public static void DeleteConnectionString()
        {
            UserDefaults.Save(SystemUserId, LoginName, string.Empty);
            UserDefaults.Save(SystemUserId, LoginPassword, string.Empty);
        }

        /// <summary>
        /// Fills the builder with the server, the company database and the reports login.
        /// </summary>
        public static void GetConnectionString(SqlConnectionStringBuilder builder)
        {
            builder.DataSource = Dex.SqlServerInstanceName;
            builder.InitialCatalog = Dex.CompanyDatabaseName;
            builder.IntegratedSecurity = false;
            builder.UserID = UserDefaults.Get(SystemUserId, LoginName) ?? string.Empty;
            builder.Password = UserDefaults.Get(SystemUserId, LoginPassword) ?? string.Empty;
        }

        public static void SaveConnectionString(SqlConnectionStringBuilder builder)
        {
            UserDefaults.Save(SystemUserId, LoginName, builder.UserID);
            UserDefaults.Save(SystemUserId, LoginPassword, builder.Password);
        }
    }
}
