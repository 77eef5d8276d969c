/*
 * Loads a database schema covering only the tables that a query reads. Custom SQL queries get no
 * schema. Table names come from a select query or a table query, and the load runs through a UI
 * data loader built from the given wait form activator and exception handler.
 */
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Utils;
using System.Linq;
namespace DevExpress.Xpf.Reports.UserDesigner {
	static class DBSchemaLoader {
		internal static DBSchema Load(SqlDataSource dataSource, SqlQuery query, IDBSchemaProviderEx schemaProvider, 
		IWaitFormActivator waitFormActivator, IExceptionHandler exceptionHandler) {
			Guard.ArgumentNotNull(schemaProvider, "schemaProvider");
			DBSchema schema = null;
			// A CustomSqlQuery leaves schema null, so callers must handle a null result.
			if (!(query is CustomSqlQuery)) {
				var uiDataLoader = new UIDataLoader(waitFormActivator, exceptionHandler);
				// A query that is neither a select nor a table query, including null, passes this
				// empty array of table names to the loader.
				string[] tableNames = new string[0];
				var selectQuery = query as SelectQuery;
				if (selectQuery != null)
					tableNames = selectQuery.Tables.Select(t => t.Name).ToArray();
				else {
					var tableQuery = query as TableQuery;
					if (tableQuery != null)
						tableNames = tableQuery.Tables.Select(t => t.Name).ToArray();
				}
				schema = uiDataLoader.LoadSchema(schemaProvider, dataSource.Connection, tableNames);
			}
			return schema;
		}
	}
}
