/*
 * Gives the report designer a connection list holding one SQL connection, named by
 * ReportService.REPORT_CONNECTION_NAME and built from ReportService.GetConnParams when the object
 * is constructed.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Services;
using System.Collections.Generic;
using System.Linq;

namespace IxsaRen.ReportIntegration.DxReporting.Services
{
    public class ConnectionStorage : IConnectionStorageService
    {
        public ConnectionStorage()
        {
            Connections = new List<SqlDataConnection>();
            FillConnections();
        }

        public List<SqlDataConnection> Connections { get; set; }

        /// <summary>
        /// This returns false and SaveConnection does nothing, so nothing is added through the save
        /// path; the list changes only if a caller edits Connections directly.
        /// </summary>
        public bool CanSaveConnection { get { return false; } }

        /// <summary>
        /// Exact, case-sensitive match on the connection name.
        /// </summary>
        public bool Contains(string connectionName)
        {
            return Connections.Where(x => x.Name == connectionName).Count() > 0;
        }

        public IEnumerable<SqlDataConnection> GetConnections()
        {
            return Connections;
        }

        public void SaveConnection(string connectionName, IDataConnection connection, bool saveCredentials)
        {
        }

        private void FillConnections()
        {
            Connections.Add(new SqlDataConnection(ReportService.REPORT_CONNECTION_NAME, ReportService.GetConnParams()));
        }
    }
}
