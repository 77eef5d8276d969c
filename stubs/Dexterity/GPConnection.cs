// Stand-in for Microsoft.Dexterity.GPConnection (GPConnNet.dll, the ERP client's SDK), which no registry
// serves. Written from the add-in's callers (014 DataAccess): Startup answers 0; Init is where the library
// checks the application's registration key, which this stand-in cannot verify, so it refuses every key
// (a non-zero code) unless a test's own call has set AcceptApplicationKeys; nothing outside the tests sets it.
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

        private const int KeyNotVerified = 1;

        /// <summary>Set by tests only: Init then takes any non-empty key.</summary>
        public static bool AcceptApplicationKeys { get; set; }

        public int ReturnCode { get; private set; }

        public static int Startup()
        {
            return 0;
        }

        public int Init(string applicationName, string applicationKey)
        {
            if (!AcceptApplicationKeys || string.IsNullOrEmpty(applicationName) || string.IsNullOrEmpty(applicationKey))
            {
                return KeyNotVerified;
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
