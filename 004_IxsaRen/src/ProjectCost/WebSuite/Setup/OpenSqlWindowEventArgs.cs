/*
 * Event data that passes a DataAccess and the current server and system database names to the SQL
 * dialog; SqlViewModel writes the chosen names back into the settable properties on save.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal class OpenSqlWindowEventArgs : EventArgs
    {
        public OpenSqlWindowEventArgs(DataAccess dataAccess, string sqlServerName, string systemDatabaseName)
        {
            DataAccess = dataAccess;
            SqlServerName = sqlServerName;
            SystemDatabaseName = systemDatabaseName;
        }

        public DataAccess DataAccess { get; private set; }
        public bool? DialogResult { get; set; }
        public string SqlServerName { get; set; }
        public string SystemDatabaseName { get; set; }
    }
}
