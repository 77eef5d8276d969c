/*
 * Builds SQL Server connection strings for either the system database or a company database,
 * always using one SQL login. That login's password is worked out once, in the constructor. The
 * configured encrypted value is decrypted, encoded as UTF-16, followed by the salt, hashed with
 * SHA-512 and Base64-encoded, and that text becomes the password. The class is registered as a
 * singleton in Startup, so this runs once per process.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using IxsaRen.Reporting.WebSuite.Models;
using IxsaRen.Reporting.WebSuite.Shared;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace IxsaRen.Reporting.WebSuite.Services
{
    public class ConnectionService : IConnectionService
    {
        // Deployment-specific salt bytes; replace with the real values.
        private static readonly byte[] CONNECTION_PASSWORD_SALT = new byte[]
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        private readonly AppConfig app;
        private readonly ConnectionConfig connection;
        private readonly IHttpContextAccessor context;
        private readonly string decryptedConnection;

        public ConnectionService(
            IOptions<AppConfig> appConfig,
            IOptions<ConnectionConfig> connConfig,
            IHttpContextAccessor context)
        {
            app = appConfig.Value;
            connection = connConfig.Value;
            this.context = context;
            decryptedConnection = DecryptConnectionString();
        }

        /// <summary>
        /// The SHA-512 output is 64 bytes, so the password is an 88-character Base64 string. If the
        /// provider-backed hash throws PlatformNotSupportedException, the managed implementation
        /// gives the same digest.
        /// </summary>
        private string DecryptConnectionString()
        {
            var pwdHash = Encoding.Unicode
                .GetBytes(Encryption.DecryptString(connection.ProjectCostWebSuite))
                .Concat(CONNECTION_PASSWORD_SALT)
                .ToArray();

            byte[] pwdHashArray = null;
            try
            {
                using (var hash = new SHA512CryptoServiceProvider())
                {
                    pwdHashArray = hash.ComputeHash(pwdHash);
                }
            }
            catch (PlatformNotSupportedException)
            {
                using (var hash = new SHA512Managed())
                {
                    pwdHashArray = hash.ComputeHash(pwdHash);
                }
            }
            return Convert.ToBase64String(pwdHashArray);
        }

        /// <summary>
        /// The login name is the prefix plus the system database name, even when connecting to a
        /// company database. For ProjectCost the catalog is the company ID itself. A null company
        /// gives an empty catalog, so the connection falls back to the login's default database.
        /// </summary>
        public string GetConnectionString(DatabaseType dbType = DatabaseType.System, string activeCompany = null)
        {
            var connStringBuilder = new SqlConnectionStringBuilder();

            connStringBuilder.DataSource = app.SqlServer;
            connStringBuilder.UserID = Constants.WEB_SUITE_SQL_LOGIN_PREFIX + app.SystemDatabase;
            connStringBuilder.Password = decryptedConnection;
            connStringBuilder.InitialCatalog = app.SystemDatabase;

            if (dbType == DatabaseType.ProjectCost)
            {
                var dbName = activeCompany;
                connStringBuilder.InitialCatalog = dbName ?? string.Empty;
            }

            return connStringBuilder.ConnectionString;
        }
    }
}
