// The setup programs' SQL access (both setups build this one file: the Reporting setup defines REPORTING_SETUP).
// It connects as an administrator, lists the ERP's system databases and their company databases, and on save
// creates or alters the suite's SQL login and maps it into the checked company databases. The web suite (011
// DataAccess.Connect) and the reporting API (012 ConnectionService) sign in as that login with the password
// Base64(SHA-512(UTF-16(secret) + 16 zero bytes)), where the secret is what SaveAsync returns.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
#if REPORTING_SETUP
using IxsaRen.ProjectCost.WebSuite.Setup;
using IxsaRen.Reporting.WebSuite.Setup.Models;

namespace IxsaRen.Reporting.WebSuite.Setup.Data
#else
namespace IxsaRen.ProjectCost.WebSuite.Setup
#endif
{
    internal class DataAccess : IDisposable
    {
        /// <summary>The suite's login is this prefix plus the system database name (011 ProjectCostLoginPrefix).</summary>
        internal const string LoginPrefix = "ProjectCostWebSuite_";

        /// <summary>The ERP's database role that its users hold in the system and company databases.</summary>
        private const string DatabaseRole = "DYNGRP";

        /// <summary>The product's dictionary ID in the ERP's DB_Upgrade table (011 Registration).</summary>
        private const int ProjectCostProductId = 232;

        private SqlConnection sqlConnection;

        public event EventHandler ConnectedChanged;

        public bool IsConnected => sqlConnection?.State == ConnectionState.Open;

        public string SqlLoginId { get; private set; }

        public string SqlPassword { get; private set; }

        public SystemDatabases SystemDatabases { get; private set; }

        /// <summary>The password the suite's login gets for a secret, as the web suite computes it.</summary>
        internal static string LoginPassword(string secret)
        {
            using (var sha512 = SHA512.Create())
            {
                return Convert.ToBase64String(sha512.ComputeHash(Encoding.Unicode.GetBytes(secret).Concat(new byte[16]).ToArray()));
            }
        }

        internal static string QuoteName(string name) => "[" + name.Replace("]", "]]") + "]";

        public async Task ConnectAsync(string sqlServer, string sqlLoginId, string sqlPassword, CancellationToken cancellationToken)
        {
            Disconnect();

            var builder = new SqlConnectionStringBuilder
            {
                DataSource = sqlServer,
                UserID = sqlLoginId,
                Password = sqlPassword,
                InitialCatalog = "master",
                ApplicationName = "Web Suite Setup"
            };

            var connection = new SqlConnection(builder.ConnectionString);
            try
            {
                await connection.OpenAsync(cancellationToken);
                SystemDatabases = await GetSystemDatabasesAsync(connection, cancellationToken);
            }
            catch
            {
                connection.Dispose();
                throw;
            }

            sqlConnection = connection;
            SqlLoginId = sqlLoginId;
            SqlPassword = sqlPassword;
            ConnectedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gives the suite's login of the system database a new secret and maps it into the system database and the
        /// checked company databases (unmapping it from the others); under Windows sign-in the domain is stored in
        /// each company for the web suite's user lookup. Returns the secret.
        /// </summary>
        public async Task<string> SaveAsync(string systemDatabaseName, string domain)
        {
            var systemDatabase = SystemDatabases?.FirstOrDefault(s => s.DatabaseName.Equals(systemDatabaseName, StringComparison.OrdinalIgnoreCase))
                ?? throw new InvalidOperationException($"System database {systemDatabaseName} not found.");

            var secretBytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(secretBytes);
            }

            string secret = Convert.ToBase64String(secretBytes);
            string login = LoginPrefix + systemDatabase.DatabaseName;

            await ExecuteAsync("master",
                "declare @Sql nvarchar(max) = case when exists (select * from sys.server_principals where name = @Login) then N'alter login ' else N'create login ' end" +
                " + quotename(@Login) + N' with password = ' + quotename(@Password, '''') + N', default_database = ' + quotename(@Database) + N', check_policy = off';" +
                " exec (@Sql);",
                new SqlParameter("@Login", login), new SqlParameter("@Password", LoginPassword(secret)), new SqlParameter("@Database", systemDatabase.DatabaseName));

            await MapLoginAsync(systemDatabase.DatabaseName, login, true);

            foreach (var company in systemDatabase.CompanyDatabases.Where(c => c.IsOnline))
            {
                await MapLoginAsync(company.DatabaseName, login, company.IsChecked);
                if (company.IsChecked)
                {
                    await ExecuteAsync(company.DatabaseName,
                        "delete from pc00490 where zUserID = '\\SYSTEM\\' and zUserDefaultType = 'WebSuite.Domain';" +
                        " if @Domain <> '' insert into pc00490 (zUserID, zUserDefaultType, zUserDefaultValue) values ('\\SYSTEM\\', 'WebSuite.Domain', @Domain);",
                        new SqlParameter("@Domain", domain ?? string.Empty));
                }
            }

            return secret;
        }

        public void Dispose()
        {
            Disconnect();
        }

        private static async Task<SystemDatabases> GetSystemDatabasesAsync(SqlConnection connection, CancellationToken cancellationToken)
        {
            var names = new List<string>();
            using (var command = new SqlCommand("select name from sys.databases where state = 0 and database_id > 4 order by name;", connection))
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (await reader.ReadAsync(cancellationToken))
                {
                    names.Add(reader.GetString(0));
                }
            }

            var systemDatabases = new SystemDatabases();
            foreach (string name in names)
            {
                string db = QuoteName(name);

                // A system database is one that holds the company master table.
                using (var command = new SqlCommand($"select object_id('{db.Replace("'", "''")}.dbo.SY01500');", connection))
                {
                    if (await command.ExecuteScalarAsync(cancellationToken) is DBNull)
                    {
                        continue;
                    }
                }

                string login = LoginPrefix + name;
                int versionMajor = 0;
                using (var command = new SqlCommand($"select top 1 db_verMajor from {db}.dbo.DB_Upgrade where db_name = @Database and PRODID = 0;", connection))
                {
                    command.Parameters.AddWithValue("@Database", name);
                    object value = await command.ExecuteScalarAsync(cancellationToken);
                    if (value != null && !(value is DBNull))
                    {
                        versionMajor = Convert.ToInt32(value);
                    }
                }

                var rows = new List<Tuple<string, string, bool, Version>>();
                using (var command = new SqlCommand(
                    "select rtrim(c.INTERID), rtrim(c.CMPNYNAM), d.state," +
                    " (select top 1 cast(u.db_verMajor as varchar(10)) + '.' + cast(u.db_verMinor as varchar(10)) + '.' + cast(u.db_verBuild as varchar(10))" +
                    $"    from {db}.dbo.DB_Upgrade u where u.db_name = rtrim(c.INTERID) and u.PRODID = @ProductId)" +
                    $" from {db}.dbo.SY01500 c left join sys.databases d on d.name = rtrim(c.INTERID) order by c.INTERID;", connection))
                {
                    command.Parameters.AddWithValue("@ProductId", ProjectCostProductId);
                    using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                    {
                        while (await reader.ReadAsync(cancellationToken))
                        {
                            rows.Add(Tuple.Create(reader.GetString(0), reader.GetString(1),
                                !reader.IsDBNull(2) && Convert.ToInt32(reader.GetValue(2)) == 0,
                                reader.IsDBNull(3) ? null : new Version(reader.GetString(3))));
                        }
                    }
                }

                // A login counts as assigned in a database when the database has a user for it.
                var companies = new CompanyDatabases();
                foreach (var row in rows)
                {
                    bool loginAssigned = row.Item3 && await HasUserAsync(connection, row.Item1, login, cancellationToken);
                    companies.Add(new CompanyDatabase(row.Item1, row.Item2, row.Item4, null, row.Item3, loginAssigned));
                }

                // The site name is not read here, so the list shows the database name.
                systemDatabases.Add(new SystemDatabase(name, null, versionMajor, await HasUserAsync(connection, name, login, cancellationToken), companies));
            }

            return systemDatabases;
        }

        private static async Task<bool> HasUserAsync(SqlConnection connection, string database, string login, CancellationToken cancellationToken)
        {
            using (var command = new SqlCommand(
                $"select count(*) from {QuoteName(database)}.sys.database_principals u join sys.server_principals p on p.sid = u.sid where p.name = @Login;", connection))
            {
                command.Parameters.AddWithValue("@Login", login);
                return Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken)) > 0;
            }
        }

        private Task MapLoginAsync(string database, string login, bool map)
        {
            return ExecuteAsync(database, map
                ? "declare @Sql nvarchar(max) = N'';" +
                  " if not exists (select * from sys.database_principals where name = @Login) set @Sql = N'create user ' + quotename(@Login) + N' for login ' + quotename(@Login) + N';';" +
                  " if exists (select * from sys.database_principals where name = @Role and type = 'R') set @Sql = @Sql + N'alter role ' + quotename(@Role) + N' add member ' + quotename(@Login) + N';';" +
                  " exec (@Sql);"
                : "if exists (select * from sys.database_principals where name = @Login) exec (N'drop user ' + quotename(@Login));",
                new SqlParameter("@Login", login), new SqlParameter("@Role", DatabaseRole));
        }

        private async Task ExecuteAsync(string database, string sql, params SqlParameter[] parameters)
        {
            if (!IsConnected)
            {
                throw new InvalidOperationException("Not connected to SQL.");
            }

            using (var command = new SqlCommand($"exec {QuoteName(database)}.sys.sp_executesql @Statement, @Parameters, {string.Join(", ", parameters.Select(p => p.ParameterName + " = " + p.ParameterName))};", sqlConnection))
            {
                command.Parameters.AddWithValue("@Statement", sql);
                command.Parameters.AddWithValue("@Parameters", string.Join(", ", parameters.Select(p => p.ParameterName + " nvarchar(max)")));
                command.Parameters.AddRange(parameters);
                await command.ExecuteNonQueryAsync();
            }
        }

        private void Disconnect()
        {
            if (sqlConnection != null)
            {
                sqlConnection.Dispose();
                sqlConnection = null;
                ConnectedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
