namespace IxsaRen.Common
{
    using System.Data.SqlClient;

    /// <summary>
    /// Opens a connection under a product SQL login (the legacy per-user login
    /// "ProjectCostUser_&lt;system database&gt;_&lt;user&gt;") with the user's password.
    /// </summary>
    internal static class OlympicSqlConnection
    {
        internal static void Connect(SqlConnection sqlConnection, string login, string password)
        {
            var builder = new SqlConnectionStringBuilder(sqlConnection.ConnectionString)
            {
                UserID = login,
                Password = password,
                IntegratedSecurity = false
            };
            sqlConnection.ConnectionString = builder.ConnectionString;
            sqlConnection.Open();
        }
    }
}
