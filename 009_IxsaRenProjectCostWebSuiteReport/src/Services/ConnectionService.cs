using Microsoft.Extensions.Options;
using IxsaRen.ProjectCost.WebSuite.Reporting.Models;
using IxsaRen.ProjectCost.WebSuite.Reporting.Shared;
using System.Data.SqlClient;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Services
{
    /// <summary>
    /// Builds the connection strings of the web suite's SQL login: the system database, or the
    /// company database for ProjectCostUser.
    /// </summary>
    public class ConnectionService : IConnectionService
    {
        private readonly AppConfig app;
        private readonly string password;

        public ConnectionService(IOptions<AppConfig> appConfig, IOptions<ConnectionConfig> connConfig)
        {
            app = appConfig.Value;
            // The login's password is derived from the secret that the setup stored encrypted.
            password = Encryption.DecryptPassword(Encryption.DecryptString(connConfig.Value.ProjectCostWebSuite));
        }

        public string GetConnectionString(DatabaseType dbType = DatabaseType.Reporting, string activeCompany = null)
        {
            var connStringBuilder = new SqlConnectionStringBuilder();
            connStringBuilder.DataSource = app.SqlServer;
            connStringBuilder.UserID = Constants.WEB_SUITE_SQL_LOGIN_PREFIX + app.SystemDatabase;
            connStringBuilder.Password = password;
            // The company ID is the company database's name.
            connStringBuilder.InitialCatalog = dbType == DatabaseType.ProjectCostUser ? activeCompany : app.SystemDatabase;
            return connStringBuilder.ConnectionString;
        }
    }
}
