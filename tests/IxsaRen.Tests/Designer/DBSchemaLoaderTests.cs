/*
 * Tests DBSchemaLoader.Load with a fake schema provider that records which tables it was asked for
 * and can be made to throw, and a handler that keeps the last exception. Load returns null for a
 * custom SQL query without calling the provider. It returns the tables of a select query in the
 * order they were added. When the provider throws, it returns null and passes the exception to the
 * handler instead of rethrowing.
 */
using System;
using System.Linq;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpo.DB;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // The query editors read the schema of the tables a query uses; a custom SQL query reads none.
    public class DBSchemaLoaderTests
    {
        class Provider : IDBSchemaProviderEx
        {
            public string[] Asked;
            public bool Fail;
            /// <summary>
            /// Records the requested list before the failure check, so Asked is set even on a call
            /// that throws.
            /// </summary>
            public DBTable[] GetTables(SqlDataConnection connection, params string[] tableList)
            {
                Asked = tableList;
                if (Fail) throw new InvalidOperationException("server gone");
                return tableList.Select(t => new DBTable(t)).ToArray();
            }
        }
        class Handler : IExceptionHandler
        {
            public Exception Handled;
            public void HandleException(Exception exception) => Handled = exception;
            public bool AnyExceptions => Handled != null;
        }

        [Fact]
        public void SchemaIsReadForTheQueryTablesAndFailuresGoToTheHandler()
        {
            var source = new SqlDataSource("GP_CONNECTION", new MsSqlConnectionParameters());
            var provider = new Provider();
            var handler = new Handler();

            Assert.Null(DBSchemaLoader.Load(source, new CustomSqlQuery("q", "select 1"), provider, null, handler));
            // Asked is still null, which proves the provider was never called for the custom
            // query.
            Assert.Null(provider.Asked);

            var select = new SelectQuery();
            select.Tables.Add(new Table("de00901"));
            select.Tables.Add(new Table("de00903"));
            var schema = DBSchemaLoader.Load(source, select, provider, null, handler);
            Assert.Equal(new[] { "de00901", "de00903" }, schema.Tables.Select(t => t.Name));

            provider.Fail = true;
            Assert.Null(DBSchemaLoader.Load(source, select, provider, null, handler));
            Assert.Equal("server gone", handler.Handled.Message);
        }
    }
}
