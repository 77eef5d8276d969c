/*
 * Event data for the SQL connection dialog. It holds the DataAccess to connect through, fixed at
 * construction, and server and system database names that start as the current values and that
 * SqlViewModel overwrites when the user saves.
 */
using IxsaRen.Reporting.WebSuite.Setup.Data;
using System;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    internal class OpenSqlWindowEventArgs : EventArgs
    {
        public OpenSqlWindowEventArgs(DataAccess dataAccess, string sqlServerName, string systemDatabaseName)
        {
            this.DataAccess = dataAccess;
            this.SqlServerName = sqlServerName;
            this.SystemDatabaseName = systemDatabaseName;
        }

        public DataAccess DataAccess { get; private set; }

        public bool? DialogResult { get; set; }

        public string SqlServerName { get; set; }

        public string SystemDatabaseName { get; set; }
    }
}
