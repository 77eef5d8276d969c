/*
 * Tests table and object maintenance through SqlTables and SqlObjects against a FakeSqlServer.
 * Answer builds the table-info reply from three fields that each test sets before calling
 * ValidateTable or ProcessSqlTable, so one table can be made current, half-upgraded, of another
 * layout or missing; every other script is told it succeeded. The tests check the state each
 * combination yields and the steps and status messages an upgrade produces. They also check that a
 * drop or create the host leaves unhandled stops the run, and that a stored procedure is dropped,
 * created with encryption, granted and stamped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxsaRen.ReportIntegration.DexAssembly;
using IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance;
using IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects;
using IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables;
using Xunit;
using Process = IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process;

namespace IxsaRen.Tests.Integration
{
    [Collection("Dex")]
    public class SqlMaintenanceTests
    {
        // What GetTableInfo.sql reports for the table in each test.
        private bool tableExists;
        /// <summary>
        /// Compared with the table's CurrentChecksum; any other value counts as another layout.
        /// </summary>
        private string checksum;
        /// <summary>
        /// The upgrade step stamped on the table: Transform is what a finished run stamps, and null
        /// means no stamp.
        /// </summary>
        private string stepCompleted;

        private FakeSqlResult Answer(FakeSqlCall call)
        {
            if (call.Sql == Process.GetTableInfo)
            {
                // No backup table exists in any test, so no outcome here depends on one.
                return new FakeSqlResult().Out("@TableExists", tableExists).Out("@TableChecksum", checksum).Out("@UpgradeStepCompleted", stepCompleted)
                    .Out("@BackupTableExists", false).Out("@MultipleBackupsFound", false);
            }
            // Every maintenance script that reports success does so.
            return new FakeSqlResult().Out("@Success", true).Out("@GrantSuccess", true).Out("@GrantCount", 3).Out("@DropSuccess", true).Out("@CreateStatus", true);
        }

        [Fact]
        public void TableCheckTellsCurrentMissingUpgradeAndUnknownTables()
        {
            using (var server = new FakeSqlServer(Answer))
            {
                Host.Initialize(server);
                using (var dataAccess = new DataAccess(UseDatabase.Company))
                {
                    var tables = new SqlTables(dataAccess, true);
                    // Seven tables, listed by SQL name; deReports and deErrorLog, used below, are
                    // two of them.
                    Assert.Equal(new[] { "de00400", "de00480", "de00490", "de00901", "de00903", "de00905", "de00990" }, tables.Tables.Select(t => t.TableSqlName).OrderBy(n => n));

                    tableExists = true;
                    checksum = tables["deReports"].CurrentChecksum;
                    stepCompleted = "Transform";
                    // A matching checksum together with the Transform stamp gives Current.
                    Assert.Equal(TableState.Current, tables.ValidateTable("TWO", "deReports").TableInfo.TableState);

                    // Created but never stamped: an upgrade that stopped before its last step.
                    stepCompleted = null;
                    Assert.Equal(TableState.Unknown, tables.ValidateTable("TWO", "deReports").TableInfo.TableState);

                    // A table of another layout whose data need not be kept is dropped and made again.
                    checksum = "0000";
                    var errorLog = tables.ValidateTable("TWO", "deErrorLog").TableInfo;
                    Assert.Equal(TableState.Upgrade, errorLog.TableState);
                    // Because the data need not be kept, the upgrade begins at the Drop step
                    // rather than keeping rows.
                    Assert.Equal(TableUpgradeStep.Drop, errorLog.UpgradeStartAtStep);

                    // A kept table of an unknown layout is left alone.
                    Assert.Equal(TableState.Unknown, tables.ValidateTable("TWO", "deReports").TableInfo.TableState);

                    tableExists = false;
                    // A missing table is reported as NoTable whatever the checksum and stamp say.
                    Assert.Equal(TableState.NoTable, tables.ValidateTable("TWO", "deReports").TableInfo.TableState);

                    Assert.False(tables.ValidateTable("TWO", "deNoSuchTable").Success);
                    // The last table-info query still names de00901, the deReports table checked
                    // just above, so the unknown name never reached the server.
                    Assert.Equal("de00901", server.Calls.Last(c => c.Sql == Process.GetTableInfo)["@TableSqlName"]);
                }
            }
        }

        [Fact]
        public void UpgradeDropsAndCreatesThroughTheHostThenStampsGrantsAndBinds()
        {
            using (var server = new FakeSqlServer(Answer))
            {
                Host.Initialize(server);
                using (var dataAccess = new DataAccess(UseDatabase.Company))
                {
                    var tables = new SqlTables(dataAccess, false);
                    var operations = new List<TableOperation>();
                    var messages = new List<string>();
                    tables.StatusUpdate += (s, e) => messages.Add(e.StatusMessage);
                    // Plays the host: each drop and create arrives here, and marking it Handled
                    // with OK lets the run go on. Resetting the checksum makes the following check
                    // see the current layout.
                    tables.CreateDropTable += (s, e) =>
                    {
                        operations.Add(e.TableOperation);
                        // The host made the table anew: from now on it has the current layout.
                        checksum = tables["deErrorLog"].CurrentChecksum;
                        e.Handled = true;
                        e.Status = Status.OK;
                    };
                    tableExists = true;
                    checksum = "0000";

                    var response = tables.ProcessSqlTable(4, TableProcessType.Upgrade, "deErrorLog", "TWO/dbo/de00990");

                    Assert.Equal(Status.OK, response.Status);
                    Assert.Equal(new[] { TableOperation.Drop, TableOperation.Create }, operations.ToArray());
                    // Six steps in order: the host's drop and create first, then the stamp, both
                    // grants and the default binding.
                    Assert.Equal(new[] { "Drop Table", "Create Table", "Set Table Properties", "Grant Table Permissions", "Grant Table Proc Permissions", "Bind Column Defaults" },
                        response.ProcessSteps.Values.Select(s => s.Name));
                    // Set Table Properties sends no status message, so six steps give five
                    // messages.
                    Assert.Equal(new[] { "Dropping table", "Creating table", "Granting table permissions", "Granting table proc permissions", "Binding column defaults" }, messages);
                    var stamp = server.Calls.Where(c => c.Sql == Process.SetTableProperty).Select(c => c["@PropertyName"] + "=" + c["@PropertyValue"]);
                    // Two property writes, the version first and the completed step last.
                    Assert.Equal(new[] { "TableVersion=16.1.1", "ProcessStepCompleted=Transform" }, stamp);
                    // Defaults are bound once, on the table's SQL name.
                    Assert.Equal(new[] { "de00990" }, server.Calls.Where(c => c.Sql == Process.BindTableDefaults).Select(c => c["@TableSqlName"]));
                }
            }
        }

        [Fact]
        public void TableStepTheHostDoesNotHandleFailsAndStopsTheRun()
        {
            using (var server = new FakeSqlServer(Answer))
            {
                Host.Initialize(server);
                using (var dataAccess = new DataAccess(UseDatabase.Company))
                {
                    var tables = new SqlTables(dataAccess, false);
                    tableExists = true;
                    checksum = "0000";

                    // No CreateDropTable handler is attached, so the first host step, the drop,
                    // fails.
                    var response = tables.ProcessSqlTable(0, TableProcessType.Upgrade, "deErrorLog", "TWO/dbo/de00990");

                    Assert.Equal(Status.Failed, response.Status);
                    Assert.Equal("Drop Table Failed", response.StatusMessage);
                    Assert.Equal("CreateDropTable event was not handled", response.DetailMessage);
                    // The run stops at the failed drop, so no grants are sent.
                    Assert.DoesNotContain(server.Calls, c => c.Sql == Process.GrantTablePermissions);

                    // A create needs the host as well, so it fails the same way.
                    Assert.Equal(Status.Failed, tables.ProcessSqlTable(0, TableProcessType.Create, "deErrorLog", "TWO/de00990").Status);
                }
            }
        }

        [Fact]
        public void ObjectScriptIsDroppedCreatedEncryptedGrantedAndStamped()
        {
            using (var server = new FakeSqlServer(Answer))
            {
                Host.Initialize(server);
                using (var dataAccess = new DataAccess(UseDatabase.System))
                {
                    var objects = new SqlObjects(dataAccess, true);
                    // Building SqlObjects with true writes the version 16.1.1 to a tempdb
                    // variables table; the test checks that insert, then builds the instance used
                    // below with false.
                    Assert.Contains(server.Calls, c => c.Sql.StartsWith("insert [tempdb]..[ReportIntegrationVariables]") && (string)c["@Value"] == "16.1.1");
                    objects = new SqlObjects(dataAccess, false);

                    var response = objects.ProcessSqlObject(1, ObjectType.StoredProcedure, "DYNAMICS", "deLogError", "DYNAMICS/dbo/deLogError");

                    Assert.Equal(Status.OK, response.Status);
                    Assert.Equal(new[] { "Drop", "Create", "Grant", "Set Object Properties" }, response.ProcessSteps.Values.Select(s => s.Name));
                    // The create statement sent for the procedure carries the with encryption
                    // clause.
                    var definition = server.Calls.Single(c => c.Sql.Contains("create procedure [dbo].[deLogError]")).Sql;
                    Assert.Contains(" with encryption ", definition);
                    Assert.Equal("deLogError", server.Calls.Single(c => c.Sql == Process.GrantStoredProcedurePermissions)["@ObjectName"]);
                    var stamp = server.Calls.Where(c => c.Sql == Process.SetObjectProperty).Select(c => c["@ObjectType"] + ":" + c["@PropertyName"] + "=" + c["@PropertyValue"]);
                    // Two object properties, the creating version and then a date, each tagged
                    // with the object type.
                    Assert.Equal(new[] { "StoredProcedure:CreatedByVersion=16.1.1", "StoredProcedure:Date=2019-04-03" }, stamp);

                    var calls = server.Calls.Count;
                    // A procedure without a script fails with "Object definition missing" before
                    // any SQL is sent, so the call count stays the same.
                    var missing = objects.ProcessSqlObject(1, ObjectType.StoredProcedure, "DYNAMICS", "deNoSuchProc", "DYNAMICS/dbo/deNoSuchProc");
                    Assert.Equal(Status.Failed, missing.Status);
                    Assert.Equal("Object definition missing", missing.StatusMessage);
                    Assert.Equal(calls, server.Calls.Count);
                }
            }
        }
    }
}
