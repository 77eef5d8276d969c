/*
 * Holds a table validation outcome: a TableInfo, or a message and optional exception passed to
 * Response.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables
{
    public class ValidateTableResponse : Response
    {
        public ValidateTableResponse(TableInfo tableInfo)
        {
            TableInfo = tableInfo;
        }

        public ValidateTableResponse(string message) : base(message) { }

        public ValidateTableResponse(string message, System.Exception exception) : base(message, exception) { }

        /// <summary>
        /// Stays null for message-based responses; only the first constructor sets it.
        /// </summary>
        public TableInfo TableInfo { get; private set; }
    }
}
