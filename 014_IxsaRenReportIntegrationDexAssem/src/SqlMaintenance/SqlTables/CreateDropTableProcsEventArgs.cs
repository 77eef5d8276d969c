/*
 * Event data for creating or dropping table procedures, where Drop selects dropping. Status starts
 * as OK, Handled as false, and DetailMessage as empty.
 */
using System;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables {

    public class CreateDropTableProcsEventArgs : EventArgs {
        public CreateDropTableProcsEventArgs(string tableName, string dataPathname, bool drop) {
            this.DataPathname = dataPathname;
            this.DetailMessage = string.Empty;
            this.Drop = drop;
            this.Handled = false;
            this.Status = Status.OK;
            this.TableName = tableName;
        }

        public string DataPathname { get; private set; }

        public string DetailMessage { get; set; }

        public bool Drop { get; private set; }

        /// <summary>
        /// A handler sets this when it has performed the work itself.
        /// </summary>
        public bool Handled { get; set; }

        public Status Status { get; set; }

        public string TableName { get; private set; }
    }
}
