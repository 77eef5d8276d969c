using System;
using System.Data;
using System.Data.SqlClient;

namespace IxsaRen.Common
{
    /// <summary>
    /// The product's own SQL logins: creating one, completing a connection string for one, and
    /// opening a connection with one.
    /// </summary>
    public static class OlympicSqlConnection
    {
        public const string ApplicationName = "IxsaRen";

        /// <summary>
        /// Completes a connection string that holds a product login and its password.
        /// </summary>
        public static void ConnectionString(SqlConnectionStringBuilder builder)
        {
            builder.IntegratedSecurity = false;
            builder.PersistSecurityInfo = false;
            builder.ApplicationName = ApplicationName;
        }

        /// <summary>
        /// Opens the connection with the login and password; the connection string keeps its
        /// server and database.
        /// </summary>
        public static void Connect(SqlConnection connection, string loginName, string password)
        {
            var builder = new SqlConnectionStringBuilder(connection.ConnectionString)
            {
                UserID = loginName,
                Password = password
            };
            ConnectionString(builder);
            connection.ConnectionString = builder.ConnectionString;
            connection.Open();
        }

        /// <summary>
        /// Creates a SQL Server login on the connection's server; returns an empty string when
        /// made, otherwise the error text.
        /// </summary>
        public static string CreateLogin(SqlConnection connection, string loginName, string password)
        {
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "declare @Sql nvarchar(max) = N'create login ' + quotename(@LoginName) + N' with password = ' + quotename(@Password, '''') + N', check_policy = off, check_expiration = off;'; exec (@Sql);";
                    command.Parameters.Add("@LoginName", SqlDbType.NVarChar, 128).Value = loginName;
                    command.Parameters.Add("@Password", SqlDbType.NVarChar, 128).Value = password;
                    command.ExecuteNonQuery();
                }
                return string.Empty;
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }
    }
}
