// Stand-in for Microsoft.Dexterity.GPConnection (GPConnNet.dll, the ERP client's SDK), which no registry
// serves. Written from the add-in's callers (014 DataAccess): Startup and Init answer 0 on success,
// Connect completes the caller's SqlConnection with the host's server and SQL login, opens it and sets bit 0
// of ReturnCode when it is open.
using System;
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.Dexterity
{
    public class GPConnection
    {
        private string applicationName;

        public int ReturnCode { get; private set; }

        public static int Startup()
        {
            return 0;
        }

        public int Init(string applicationName, string applicationKey)
        {
            if (string.IsNullOrEmpty(applicationName) || string.IsNullOrEmpty(applicationKey))
            {
                return 1;
            }

            this.applicationName = applicationName;
            return 0;
        }

        public void Connect(SqlConnection connection, string dataSourceName, string loginId, string password)
        {
            if (applicationName == null)
            {
                throw new InvalidOperationException("Init has not been called");
            }

            var builder = new SqlConnectionStringBuilder(connection.ConnectionString)
            {
                DataSource = dataSourceName,
                UserID = loginId,
                Password = password,
                ApplicationName = applicationName
            };
            connection.ConnectionString = builder.ConnectionString;
            connection.Open();
            ReturnCode = connection.State == ConnectionState.Open ? 1 : 0;
        }
    }
}
