/*
 * Event data for a table create or drop operation. Name, path and operation are fixed at
 * construction. The result fields start as OK, not handled, with an empty detail message and
 * TableExisted false.
 */
using System;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables {

    public class CreateDropTableEventArgs : EventArgs {
        public CreateDropTableEventArgs(string tableName, string dataPathname, TableOperation tableOperation) {
            this.DataPathname = dataPathname;
            this.DetailMessage = string.Empty;
            this.Handled = false;
            this.Status = Status.OK;
            this.TableName = tableName;
            this.TableExisted = false;
            this.TableOperation = tableOperation;
        }

        public string DataPathname { get; private set; }

        public string DetailMessage { get; set; }

        /// <summary>
        /// A handler sets this, together with Status and DetailMessage, to report its own outcome.
        /// </summary>
        public bool Handled { get; set; }

        public Status Status { get; set; }

        public bool TableExisted { get; set; }

        public string TableName { get; private set; }

        public TableOperation TableOperation { get; private set; }
    }
}
