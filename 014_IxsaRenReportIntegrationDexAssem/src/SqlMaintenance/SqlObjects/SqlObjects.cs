/*
 * Installs and checks a fixed catalog of SQL Server objects (stored procedures, functions,
 * triggers, views, views with generated procs, and run-once scripts) whose definitions come from
 * embedded script resources. The constructor reads the object list from an XML resource, recreates
 * a [tempdb]..[ReportIntegrationVariables] table holding the current product version, and in debug
 * mode scans every script for disallowed bracketed names. A caller then uses GetObjectInfo to read
 * what is installed and ProcessSqlObject to install one object. ProcessSqlObject builds an ordered
 * list of steps, runs each through a matching Step method, raises StatusUpdate before each one,
 * and stops at the first failed step. View procs come from a CreateViewProcs event handler.
 * DropTempTables removes the tempdb table at the end.
 */
using IxsaRen.ReportIntegration.DexAssembly.Extensions;
using IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql;
using IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables;
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects
{
    /// <summary>
    /// Every SQL call goes through the one DataAccess passed in, so a single instance works on a
    /// single open connection and is not built for running calls in parallel.
    /// </summary>
    public class SqlObjects
    {
        /// <summary>
        /// Shared by every query and step; the constructor requires its connection to be open
        /// already.
        /// </summary>
        private readonly DataAccess dataAccess;
        /// <summary>
        /// Fixed at construction: when true, encryption markers stay as comments and resource
        /// scripts are validated up front.
        /// </summary>
        private readonly bool isDebug;

        /// <summary>
        /// Throws before any work if dataAccess is null or its connection is not open, so a
        /// constructed instance has always written the tempdb variables table.
        /// </summary>
        public SqlObjects(DataAccess dataAccess, bool isDebug)
        {
            if (dataAccess == null) { throw new ArgumentNullException(nameof(dataAccess)); }
            // The constructor runs SQL at once (create table, insert), so an unopened connection
            // is refused here rather than failing partway through.
            if (dataAccess.Connection.State != System.Data.ConnectionState.Open)
            {
                throw new ArgumentOutOfRangeException(nameof(dataAccess), "DataAccess.Connection.State is not open");
            }

            this.dataAccess = dataAccess;
            this.isDebug = isDebug;

            // Parses the XML resource into a list of object descriptors; malformed XML throws from
            // the XmlSerializer and the constructor does not complete.
            var olympicSqlObjects = Deserialize(Data.OlympicSqlObjects);

            this.Objects = new Collection<SqlObject>();

            foreach (var item in olympicSqlObjects.Objects)
            {
                // Copies each deserialized item into a SqlObject, keeping name, type, database and
                // dependency level in the order the XML lists them.
                var sqlObject = new SqlObject(item.Name, item.Type, item.Database, item.DependencyLevel);

                this.Objects.Add(sqlObject);
            }

            // Drops any existing copy first, so a table left behind by an earlier run does not
            // break the create.
            CreateReportIntegrationVariablesTable();

            // Stores the version as text under a fixed key; because Name is the primary key, a
            // second insert of the same name without recreating the table would fail.
            AddReportIntegrationVariable(
                "CurrentProductVersion",
                SqlTables.SqlTables.CurrentProductVersion.ToString(3));

            // Validation runs after the table is built, so a validation failure throws with the
            // tempdb table already in place.
            if (isDebug)
            {
                ValidateResources();
            }
        }

        /// <summary>
        /// Raised by the CreateProcs step; a handler must set Handled, otherwise the step is
        /// treated as failed even if procs were made.
        /// </summary>
        public event EventHandler<CreateViewProcsEventArgs> CreateViewProcs;

        /// <summary>
        /// Raised once per processing step, before that step runs, with the caller's item index.
        /// </summary>
        public event EventHandler<StatusUpdateEventArgs> StatusUpdate;

        /// <summary>
        /// Null-safe check; returns false rather than throwing when dataAccess or its connection is
        /// null.
        /// </summary>
        public bool IsConnected => this.dataAccess?.Connection?.State == System.Data.ConnectionState.Open;

        /// <summary>
        /// Filled by the constructor from the XML resource; it has a public setter, so callers can
        /// replace it and the indexer and GetObjectInfo will then search the new collection.
        /// </summary>
        public Collection<SqlObject> Objects { get; set; }

        /// <summary>
        /// Exact, case-sensitive name match returning the first hit, or null when nothing matches
        /// or Objects is null.
        /// </summary>
        public SqlObject this[string name] => this.Objects?.FirstOrDefault(o => o.Name == name);

        /// <summary>
        /// Returns the description text that the GetDescription extension produces for the enum
        /// value.
        /// </summary>
        public static string GetObjectTypeDescription(ObjectType objectType) => objectType.GetDescription();

        /// <summary>
        /// Does nothing if the connection has closed; otherwise removes the shared tempdb variables
        /// table created by the constructor.
        /// </summary>
        public void DropTempTables()
        {
            if (dataAccess.Connection.State == System.Data.ConnectionState.Open)
            {
                DropReportIntegrationVariablesTable();
            }
        }

        /// <summary>
        /// Converts every failure into a response value instead of throwing: an unknown name gives
        /// a message response, and any exception gives an exception response.
        /// </summary>
        public ObjectInfoResponse GetObjectInfo(string databaseName, string objectName)
        {
            try
            {
                var sqlObject = this.Objects.FirstOrDefault(o => o.Name == objectName);
                if (sqlObject != null)
                {
                    using (var command = dataAccess.CreateSqlCommand(Process.GetObjectInfo, databaseName))
                    {
                        // The server-side info script does not receive ViewWithProcs; such objects
                        // are queried as plain views because the object in the database is a view.
                        command.AddString("@ObjectType", 30, sqlObject.Type != ObjectType.ViewWithProcs ? sqlObject.Type.ToString() : ObjectType.View.ToString());
                        command.AddString("@ObjectSqlName", 128, sqlObject.Name);
                        command.AddBoolean("@ObjectExists");
                        command.AddString("@CreatedByVersion", 128);
                        command.AddDateTime("@DefinitionDate");
                        command.AddDateTime("@CreatedDate");
                        command.AddDateTime("@ModifiedDate");

                        command.ExecuteNonQuery();

                        // A NULL output is treated as "does not exist", because only an explicit
                        // true counts.
                        var objectExists = command.GetBoolean("@ObjectExists") == true;
                        var createdbyVersion = command.GetString("@CreatedByVersion").ToVersion(3);
                        // Dates missing on the server default to 1900-01-01, so callers always get
                        // a DateTime and can compare it without null checks.
                        var definitionDate = command.GetDateTime("@DefinitionDate") ?? new DateTime(1900, 1, 1);
                        var createdDate = command.GetDateTime("@CreatedDate") ?? new DateTime(1900, 1, 1);
                        var modifiedDate = command.GetDateTime("@ModifiedDate") ?? new DateTime(1900, 1, 1);

                        return new ObjectInfoResponse(objectExists, createdbyVersion, definitionDate, createdDate, modifiedDate);
                    }
                }

                // Reached when objectName is not in Objects; no SQL is run in that case.
                return new ObjectInfoResponse($"Unable to find SqlObject object for object name {objectName}");
            }
            catch (Exception exception)
            {
                // Exceptions from the command or from ToVersion are returned inside the response,
                // so the caller must inspect it rather than rely on a catch.
                return new ObjectInfoResponse(exception);
            }
        }

        /// <summary>
        /// Returns a response in every case: a missing definition or unknown type fails with no
        /// steps, a failed step returns the step list up to that point, and an unexpected exception
        /// returns a response with a null step list.
        /// </summary>
        public ProcessSqlObjectResponse ProcessSqlObject(
            int itemIndex,
            ObjectType objectType,
            string databaseName,
            string objectName,
            string dataPathname)
        {
            try
            {
                // The definition is looked up by object name, not by type, so each object needs a
                // resource entry named exactly like it.
                var objectDefinition = Sql.Objects.GetString(objectName);
                DateTime? objectDate = null;

                // A null, empty or whitespace definition fails before any step is built, so
                // nothing is dropped in the database.
                if (String.IsNullOrWhiteSpace(objectDefinition))
                {
                    return new ProcessSqlObjectResponse(
                        Status.Failed,
                        "Object definition missing",
                        $"{"Object definition missing"}: {objectName}",
                        null);
                }

                // Outside debug the marker comment becomes real T-SQL, so released objects are
                // created encrypted; in debug the marker stays a comment and the definition stays
                // readable on the server.
                if (!isDebug)
                {
                    objectDefinition = objectDefinition.Replace("/* with encryption */", " with encryption ");
                }

                if (objectType != ObjectType.RunOnce)
                {
                    var match = new Regex(@"\/\* (?<DefinitionDate>\d{4}-\d{2}-\d{2}) \*\/").Match(objectDefinition);
                    if (match.Success && match.Groups["DefinitionDate"].Success && DateTime.TryParseExact(match.Groups["DefinitionDate"].Value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var temp))
                    {
                        objectDate = temp;
                    }
                }

                // Steps are keyed 0, 1, 2 and so on in the order they are added below, and that
                // order is the intended execution order.
                var processSteps = new ProcessSteps();
                var stepNumber = 0;

                // Each object is dropped before it is created and granted before its properties
                // are set; the properties step needs the object to exist.
                switch (objectType)
                {
                    case ObjectType.StoredProcedure:
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Drop, ObjectType.StoredProcedure, "Dropping Stored Procedure"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Create, ObjectType.StoredProcedure, "Creating Stored Procedure"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Grant, ObjectType.StoredProcedure, "Granting Stored Procedure"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.SetObjectProperties, ObjectType.StoredProcedure, "Setting Object Properties"));
                        break;

                    case ObjectType.ScalarFunction:
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Drop, ObjectType.ScalarFunction, "Dropping Scalar Function"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Create, ObjectType.ScalarFunction, "Creating Scalar Function"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Grant, ObjectType.ScalarFunction, "Granting Scalar Function"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.SetObjectProperties, ObjectType.ScalarFunction, "Setting Object Properties"));
                        break;

                    case ObjectType.TableValuedFunction:
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Drop, ObjectType.TableValuedFunction, "Dropping Table-Valued Function"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Create, ObjectType.TableValuedFunction, "Creating Table-Valued Function"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Grant, ObjectType.TableValuedFunction, "Granting Table-Valued Function"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.SetObjectProperties, ObjectType.TableValuedFunction, "Setting Object Properties"));
                        break;

                    // Triggers get no Grant step; the only permission scripts are for procedures,
                    // functions and views.
                    case ObjectType.Trigger:
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Drop, ObjectType.Trigger, "Dropping Trigger"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Create, ObjectType.Trigger, "Creating Trigger"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.SetObjectProperties, ObjectType.Trigger, "Setting Object Properties"));
                        break;

                    case ObjectType.View:
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Drop, ObjectType.View, "Dropping View"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Create, ObjectType.View, "Creating View"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Grant, ObjectType.View, "Granting View"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.SetObjectProperties, ObjectType.View, "Setting Object Properties"));
                        break;

                    // The view itself is handled under ObjectType.View, so Drop, Create, Grant and
                    // SetObjectProperties use the view scripts; only the three proc steps carry
                    // ViewWithProcs. The view is created before its procs.
                    case ObjectType.ViewWithProcs:
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Drop, ObjectType.View, "Dropping View"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Create, ObjectType.View, "Creating View"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Grant, ObjectType.View, "Granting View"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.DropProcs, ObjectType.ViewWithProcs, "Dropping View Procs"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.CreateProcs, ObjectType.ViewWithProcs, "Creating View Procs"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.GrantProcs, ObjectType.ViewWithProcs, "Granting View Procs"));
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.SetObjectProperties, ObjectType.View, "Setting Object Properties"));
                        break;

                    // A run-once script is run as-is, with no drop, verify, grant or property
                    // step, and the date marker is never read for it.
                    case ObjectType.RunOnce:
                        processSteps.Add(stepNumber++, new ProcessStep(ProcessStepType.Run, ObjectType.RunOnce, "Running"));
                        break;

                    // Returns before any status event or SQL, so an unsupported type changes
                    // nothing in the database.
                    default:
                        return new ProcessSqlObjectResponse(Status.Failed, "Invalid Object Type", $"{"Invalid Object Type"}: {objectType}", null);
                }

                // Steps run one after another; any later step is skipped as soon as one fails, so
                // an object may be left dropped but not recreated.
                foreach (var step in processSteps.Values)
                {
                    // Sent before the step runs, so a listener sees which step is in progress even
                    // if that step then throws or fails.
                    OnStatusUpdate(itemIndex, step.ProcessingMesage);

                    switch (step.Type)
                    {
                        case ProcessStepType.Create: StepCreate(step, databaseName, objectDefinition, objectName); break;
                        case ProcessStepType.CreateProcs: StepCreateProcs(step, databaseName, objectName, dataPathname); break;
                        case ProcessStepType.Drop: StepDrop(step, databaseName, objectName); break;
                        case ProcessStepType.DropProcs: StepDropProcs(step, databaseName, objectName); break;
                        case ProcessStepType.Grant: StepGrant(step, databaseName, objectName); break;
                        case ProcessStepType.GrantProcs: StepGrantProcs(step, databaseName, objectName); break;
                        case ProcessStepType.Run: StepRunOnce(step, databaseName, objectDefinition); break;
                        case ProcessStepType.SetObjectProperties: StepSetObjectProperties(step, databaseName, objectName, objectDate); break;
                        // Unreachable for step lists built above, but returns the partial step
                        // list if a new step type is added without a matching handler.
                        default: return new ProcessSqlObjectResponse(Status.Failed, "Invalid Process Step Type", $"{"Invalid Process Step Type"}: {step.Type}", processSteps);
                    }

                    // Step methods record failure on the step instead of throwing, so the result
                    // is checked here after each step.
                    if (step.Status == Status.Failed)
                    {
                        if (step.Exception != null)
                        {
                            return new ProcessSqlObjectResponse(step.TypeDescription, step.Exception, processSteps);
                        }
                        else
                        {
                            return new ProcessSqlObjectResponse(step.TypeDescription, step.DetailMessage, processSteps);
                        }
                    }
                }

                // All steps succeeded; the full list with each step's status message goes back to
                // the caller.
                return new ProcessSqlObjectResponse(processSteps);
            }
            catch (Exception exception)
            {
                // Reached for exceptions outside the step methods, such as a failed resource
                // lookup; no step list is returned.
                return new ProcessSqlObjectResponse(exception, null);
            }
        }

        /// <summary>
        /// Uses a StringReader over the in-memory XML, so no file I/O is involved.
        /// </summary>
        private static OlympicSqlObjects Deserialize(string xml)
        {
            var xmlSerializer = new XmlSerializer(typeof(OlympicSqlObjects));

            using (var reader = new StringReader(xml))
            {
                return (OlympicSqlObjects)xmlSerializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Name and Value are sent as parameters capped at 128 characters, matching the
        /// varchar(128) columns of the table.
        /// </summary>
        private void AddReportIntegrationVariable(string name, string value)
        {
            using (var command = dataAccess.CreateSqlCommand("insert [tempdb]..[ReportIntegrationVariables] ([Name], [Value]) values (@Name, @Value);"))
            {
                command.AddString("@Name", 128, name);
                command.AddString("@Value", 128, value);

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Uses a plain table name in tempdb, not a #temp table, so it is visible to other sessions
        /// and lasts until DropTempTables or a server restart.
        /// </summary>
        private void CreateReportIntegrationVariablesTable()
        {
            // Dropping first makes this method repeatable; a leftover table from a crashed run
            // would otherwise make the create fail.
            DropReportIntegrationVariablesTable();

            using (var command = dataAccess.CreateSqlCommand("create table [tempdb]..[ReportIntegrationVariables] ([Name] varchar(128) primary key, [Value] varchar(128) not null);")) { command.ExecuteNonQuery(); }
        }

        private void DropReportIntegrationVariablesTable()
        {
            // The object_id check makes the drop a no-op when the table is absent, so it can be
            // called more than once.
            using (var command = dataAccess.CreateSqlCommand("if object_id('[tempdb]..[ReportIntegrationVariables]', 'U') is not null drop table [tempdb]..[ReportIntegrationVariables];")) { command.ExecuteNonQuery(); }
        }

        /// <summary>
        /// The handler does the real work of making the view procs; this method only passes the
        /// table name and data path and reads back the outcome the handler set.
        /// </summary>
        private CreateViewProcsEventArgs OnCreateViewProcs(string tableName, string dataPathname)
        {
            var eventArgs = new CreateViewProcsEventArgs(tableName, dataPathname);

            CreateViewProcs?.Invoke(this, eventArgs);

            // Covers both the no-subscriber case and a subscriber that left Handled false; either
            // one overrides whatever Status the handler set.
            if (!eventArgs.Handled)
            {
                eventArgs.Status = Status.Failed;
                eventArgs.StatusMessage = "CreateViewProcs event was not handled";
            }

            return eventArgs;
        }

        /// <summary>
        /// The event args are tagged ProcessType.Objects so that listeners can tell object
        /// processing apart from other processing types.
        /// </summary>
        private void OnStatusUpdate(int itemIndex, string statusMessage) =>
            StatusUpdate?.Invoke(
                this,
                new ReportIntegration.DexAssembly.SqlMaintenance.StatusUpdateEventArgs(
                    ProcessType.Objects,
                    itemIndex,
                    statusMessage
                ));

        private bool? SetObjectProperty(
            string databaseName,
            ObjectType objectType,
            string objectSqlName,
            string propertyName,
            string propertyValue)
        {
            using (var command = dataAccess.CreateSqlCommand(Process.SetObjectProperty, databaseName))
            {
                command.AddString("@ObjectType", 30, objectType.ToString());
                command.AddString("@ObjectSqlName", 128, objectSqlName);
                command.AddString("@PropertyName", 128, propertyName);
                command.AddString("@PropertyValue", 128, propertyValue);
                command.AddBoolean("@Success");

                command.ExecuteNonQuery();

                // Read after ExecuteNonQuery, because output parameter values are only filled in
                // once the command has run.
                return command.GetBoolean("@Success");
            }
        }

        /// <summary>
        /// Runs the full object definition, then checks object_id with the type code for the object
        /// (P, FN, TF, TR or V) to confirm the object now exists, because the script can complete
        /// without creating it.
        /// </summary>
        private void StepCreate(
            ProcessStep step,
            string databaseName,
            string objectDefinition,
            string objectName)
        {
            try
            {
                string verifyScript = null;

                // View and ViewWithProcs share the 'V' check, since both create a view.
                switch (step.ObjectType)
                {
                    case ObjectType.StoredProcedure: verifyScript = "set @CreateStatus = case when object_id(@ObjectName, 'P') is not null then 'true' else 'false' end;"; break;
                    case ObjectType.ScalarFunction: verifyScript = "set @CreateStatus = case when object_id(@ObjectName, 'FN') is not null then 'true' else 'false' end;"; break;
                    case ObjectType.TableValuedFunction: verifyScript = "set @CreateStatus = case when object_id(@ObjectName, 'TF') is not null then 'true' else 'false' end;"; break;
                    case ObjectType.Trigger: verifyScript = "set @CreateStatus = case when object_id(@ObjectName, 'TR') is not null then 'true' else 'false' end;"; break;
                    case ObjectType.View:
                    case ObjectType.ViewWithProcs: verifyScript = "set @CreateStatus = case when object_id(@ObjectName, 'V') is not null then 'true' else 'false' end;"; break;
                    default: step.Status = Status.Failed; step.StatusMessage = "Invalid Object Type For VerifyScript in StepCreate()"; break;
                }

                if (String.IsNullOrWhiteSpace(verifyScript))
                {
                    step.Status = Status.Failed;
                    step.StatusMessage = "VerifyScript is missing";
                }

                // The whole resource script runs as one command; a SQL error throws here, is
                // caught below, and leaves the step Failed with the exception attached.
                using (var command = dataAccess.CreateSqlCommand(objectDefinition, databaseName))
                {
                    command.ExecuteNonQuery();
                }

                // A separate command in the same database checks whether an object of the expected
                // type and name now exists.
                using (var command = dataAccess.CreateSqlCommand(verifyScript, databaseName))
                {
                    command.AddString("@ObjectName", 128, objectName);
                    command.AddBoolean("@CreateStatus");

                    command.ExecuteNonQuery();

                    var createSuccess = command.GetBoolean("@CreateStatus");

                    // A NULL or false result both count as failure; only a confirmed true marks
                    // the step OK.
                    if (createSuccess == true)
                    {
                        step.Status = Status.OK;
                        step.StatusMessage = Status.OK.ToString();
                    }
                    else
                    {
                        step.Status = Status.Failed;
                        step.StatusMessage = "Create Failed";
                    }
                }
            }
            catch (Exception exception)
            {
                // All step methods share this pattern: record the exception on the step and return
                // normally, so ProcessSqlObject can report it.
                step.Status = Status.Failed;
                step.StatusMessage = "Unexpected Exception";
                step.Exception = exception;
            }
        }

        /// <summary>
        /// Hands proc creation to the CreateViewProcs handler, then counts the matching procedures
        /// in the database, because success is judged by what exists, not by what the handler
        /// reported.
        /// </summary>
        private void StepCreateProcs(
            ProcessStep step,
            string databaseName,
            string objectName,
            string dataPathname)
        {
            try
            {
                // The name pattern uses the first 19 characters of the view name: for
                // "CustomerMasterSummaryView" it becomes 'zDP[_]CustomerMasterSumma%', and [_]
                // makes the underscore literal in LIKE.
                const string script = "select @CreateCount = count(*) from sys.objects where type = 'P' and name like replace('zDP[_]{0}%', '{0}', substring(@ObjectName, 1, 19));";
                // Runs the event handler synchronously; any proc creation happens inside it,
                // before the count below.
                var viewProcs = OnCreateViewProcs(objectName, dataPathname);

                // A handler failure, or a missing handler, skips the count and fails the step with
                // the handler's messages.
                if (viewProcs.Status != Status.OK)
                {
                    step.Status = Status.Failed;
                    step.StatusMessage = viewProcs.StatusMessage.DefaultIfEmpty(Status.OK);
                    step.DetailMessage = viewProcs.DetailMessage;

                    return;
                }

                using (var command = dataAccess.CreateSqlCommand(script, databaseName))
                {
                    command.AddString("@ObjectName", 128, objectName);
                    command.AddInt("@CreateCount");

                    command.ExecuteNonQuery();

                    // A NULL count is treated as zero, so the step then fails.
                    var createCount = command.GetInt("@CreateCount") ?? 0;

                    if (createCount > 0)
                    {
                        step.Status = Status.OK;
                        step.StatusMessage = $"OK ({createCount} Procs)";
                    }
                    else
                    {
                        step.Status = Status.Failed;
                        step.StatusMessage = "No Procs were created";
                    }
                }
            }
            catch (Exception exception)
            {
                step.Status = Status.Failed;
                step.StatusMessage = "Unexpected Exception";
                step.Exception = exception;
            }
        }

        /// <summary>
        /// Runs the drop script for the object's type; the script reports true when it dropped the
        /// object, NULL when there was nothing to drop, and any other value means failure.
        /// </summary>
        private void StepDrop(
            ProcessStep step,
            string databaseName,
            string objectName)
        {
            // A constant so that it can be used as a case label in the switch on the nullable
            // output below.
            const bool isDropSuccess = true;

            try
            {
                string dropScript = null;

                switch (step.ObjectType)
                {
                    case ObjectType.StoredProcedure: dropScript = Process.DropStoredProcedure; break;
                    case ObjectType.ScalarFunction: dropScript = Process.DropScalarFunction; break;
                    case ObjectType.TableValuedFunction: dropScript = Process.DropTableValuedFunction; break;
                    case ObjectType.Trigger: dropScript = Process.DropTrigger; break;
                    case ObjectType.View:
                    case ObjectType.ViewWithProcs: dropScript = Process.DropView; break;
                    default: step.Status = Status.Failed; step.StatusMessage = "Invalid Object Type For StepDrop()"; return;
                }

                if (String.IsNullOrWhiteSpace(dropScript))
                {
                    step.Status = Status.Failed;
                    step.StatusMessage = "Drop script is missing";
                }

                using (var command = dataAccess.CreateSqlCommand(dropScript, databaseName))
                {
                    command.AddString("@ObjectName", 128, objectName);
                    command.AddBoolean("@DropSuccess");

                    command.ExecuteNonQuery();

                    // Switches on a bool?, so true, null and false each take their own branch.
                    switch (command.GetBoolean("@DropSuccess"))
                    {
                        case isDropSuccess:
                            step.Status = Status.OK;
                            step.StatusMessage = Status.OK.ToString();
                            break;

                        // NULL counts as success, so a first-time install that finds no existing
                        // object carries on to Create.
                        case null:
                            step.Status = Status.OK;
                            step.StatusMessage = "OK (Did not exist)";
                            break;

                        default:
                            step.Status = Status.Failed;
                            step.StatusMessage = "Drop Failed";
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                step.Status = Status.Failed;
                step.StatusMessage = "Unexpected Exception";
                step.Exception = exception;
            }
        }

        /// <summary>
        /// Uses the same true, NULL and false results as StepDrop, and also reads how many procs
        /// the script dropped.
        /// </summary>
        private void StepDropProcs(
            ProcessStep step,
            string databaseName,
            string objectName)
        {
            const bool isDropSuccess = true;

            try
            {
                using (var command = dataAccess.CreateSqlCommand(Process.DropViewProcs, databaseName))
                {
                    command.AddString("@ObjectName", 128, objectName);
                    command.AddBoolean("@DropSuccess");
                    command.AddInt("@DropCount");

                    command.ExecuteNonQuery();

                    // NULL means no matching procs existed, which still lets the CreateProcs step
                    // run.
                    switch (command.GetBoolean("@DropSuccess"))
                    {
                        case isDropSuccess:
                            step.Status = Status.OK;
                            // The count is shown as returned; if it is NULL the message ends up as
                            // "OK ( Procs)".
                            step.StatusMessage = $"OK ({command.GetInt("@DropCount")} Procs)";
                            break;

                        case null:
                            step.Status = Status.OK;
                            step.StatusMessage = "OK (Did not exist)";
                            break;

                        default:
                            step.Status = Status.Failed;
                            step.StatusMessage = "Drop Failed";
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                step.Status = Status.Failed;
                step.StatusMessage = "Unexpected Exception";
                step.Exception = exception;
            }
        }

        private void StepGrant(
            ProcessStep step,
            string databaseName,
            string objectName)
        {
            try
            {
                string grantScript = null;

                // Trigger is not listed, so it falls to default and fails; ProcessSqlObject never
                // adds a Grant step for triggers.
                switch (step.ObjectType)
                {
                    case ObjectType.StoredProcedure: grantScript = Process.GrantStoredProcedurePermissions; break;
                    case ObjectType.ScalarFunction: grantScript = Process.GrantScalarFunctionPermissions; break;
                    case ObjectType.TableValuedFunction: grantScript = Process.GrantTableValuedFunctionPermissions; break;
                    case ObjectType.View:
                    case ObjectType.ViewWithProcs: grantScript = Process.GrantViewPermissions; break;
                    default: step.Status = Status.Failed; step.StatusMessage = "Invalid Object Type For StepGrant()"; return;
                }

                if (String.IsNullOrWhiteSpace(grantScript))
                {
                    step.Status = Status.Failed;
                    step.StatusMessage = "Grant script is missing";
                }

                // The script receives only the object name; which permissions it grants is decided
                // entirely by the Process resource text.
                using (var command = dataAccess.CreateSqlCommand(grantScript, databaseName))
                {
                    command.AddString("@ObjectName", 128, objectName);
                    command.AddBoolean("@GrantSuccess");

                    command.ExecuteNonQuery();

                    var grantSuccess = command.GetBoolean("@GrantSuccess");

                    if (grantSuccess == true)
                    {
                        step.Status = Status.OK;
                        step.StatusMessage = Status.OK.ToString();
                    }
                    else
                    {
                        step.Status = Status.Failed;
                        step.StatusMessage = "Grant Failed";
                    }
                }
            }
            catch (Exception exception)
            {
                step.Status = Status.Failed;
                step.StatusMessage = "Unexpected Exception";
                step.Exception = exception;
            }
        }

        private void StepGrantProcs(
            ProcessStep step,
            string databaseName,
            string objectName)
        {
            try
            {
                // The script returns both a success flag and the number of procs granted, which is
                // shown in the OK message.
                using (var command = dataAccess.CreateSqlCommand(Process.GrantTableProcPermissions, databaseName))
                {
                    command.AddString("@TableSqlName", 128, objectName);
                    command.AddBoolean("@GrantSuccess");
                    command.AddInt("@GrantCount");

                    command.ExecuteNonQuery();

                    var grantSuccess = command.GetBoolean("@GrantSuccess");

                    if (grantSuccess == true)
                    {
                        step.Status = Status.OK;
                        step.StatusMessage = $"OK ({command.GetInt("@GrantCount")} Procs)";
                    }
                    else
                    {
                        step.Status = Status.Failed;
                        step.StatusMessage = "Grant Failed";
                    }
                }
            }
            catch (Exception exception)
            {
                step.Status = Status.Failed;
                step.StatusMessage = "Unexpected Exception";
                step.Exception = exception;
            }
        }

        /// <summary>
        /// Success means only that the script ran without raising a SQL error; no check follows,
        /// unlike StepCreate.
        /// </summary>
        private void StepRunOnce(
            ProcessStep step,
            string databaseName,
            string objectDefinition)
        {
            try
            {
                // The definition runs as a single command, so it must not contain GO batch
                // separators, which SqlCommand does not understand.
                using (var command = dataAccess.CreateSqlCommand(objectDefinition, databaseName))
                {
                    command.ExecuteNonQuery();

                    step.Status = Status.OK;
                    step.StatusMessage = Status.OK.ToString();
                }
            }
            catch (Exception exception)
            {
                step.Status = Status.Failed;
                step.StatusMessage = "Unexpected Exception";
                step.Exception = exception;
            }
        }

        /// <summary>
        /// Writes the CreatedByVersion property and, when a date marker was found, the Date
        /// property, and collects the name of each property the server did not confirm.
        /// </summary>
        private void StepSetObjectProperties(
            ProcessStep step,
            string databaseName,
            string objectName,
            DateTime? objectDate)
        {
            try
            {
                // Despite its name, this flag becomes true when any property write fails; the step
                // is OK only while it stays false.
                var objectVersionSuccess = false;
                var propertyError = string.Empty;

                var objectVersionResult =
                    SetObjectProperty(databaseName, step.ObjectType, objectName, "CreatedByVersion",
                        SqlTables.SqlTables.CurrentProductVersion.ToString(3, false));

                // Any result other than true, including NULL, is recorded as a failed property.
                if (objectVersionResult != true)
                {
                    objectVersionSuccess = true;
                    propertyError = $"{propertyError}[{objectName}:{"ObjectVersion"}]";
                }

                // The Date property is skipped when the script had no valid date marker, so
                // objects without one carry only the version.
                if (objectDate != null)
                {
                    var objectDateResult =
                        SetObjectProperty(databaseName, step.ObjectType, objectName, "Date",
                            objectDate.Value.ToString("yyyy-MM-dd"));

                    if (objectDateResult != true)
                    {
                        objectVersionSuccess = true;
                        propertyError = $"{propertyError}[{objectName}:{"ObjectDate"}]";
                    }
                }

                // With both writes failing on object "MyView", the step becomes Failed and the
                // detail reads "These properties failed:
                // [MyView:ObjectVersion][MyView:ObjectDate]".
                step.Status = !objectVersionSuccess ? Status.OK : Status.Failed;
                step.StatusMessage = objectVersionSuccess ? $"{step.TypeDescription} {Status.Failed}" : $"{Status.OK}";
                step.DetailMessage = objectVersionSuccess ? $"{"These properties failed: "}{propertyError}" : String.Empty;
            }
            catch (Exception exception)
            {
                step.Status = Status.Failed;
                step.StatusMessage = $"{step.TypeDescription} {Status.Failed}";
                step.Exception = exception;
            }
        }

        /// <summary>
        /// Debug-only check that each listed object has a script resource and that no script uses a
        /// disallowed bracketed name; every problem is gathered into one exception instead of
        /// stopping at the first.
        /// </summary>
        private void ValidateResources()
        {
            var errorMessage = new StringBuilder();
            errorMessage.AppendLine();

            // Matches a bracketed name starting with DYN, plus any word characters on either side,
            // unless the bracketed name is exactly [DYNAMICS] or [DYNGRP]; for example "[DYNTEST]"
            // is reported and "[DYNAMICS]" is not.
            var dynamicsRegex = new Regex(@"(?![\w]*[\[](DYNAMICS|DYNGRP)[\]][\w]*)[\w]*[\[]DYN[\w]*[\]][\w]*");

            foreach (var item in this.Objects)
            {
                // A null result means no resource exists under the object's name; an empty string
                // passes the check with no lines to scan.
                var scriptSource = Sql.Objects.GetString(item.Name);

                if (scriptSource != null)
                {
                    using (var reader = new StringReader(scriptSource))
                    {
                        var lineNumber = 0;
                        string line;

                        // Lines are trimmed before matching, so match positions are measured from
                        // the first non-space character of the line.
                        while ((line = reader.ReadLine()?.Trim()) != null)
                        {
                            lineNumber++;

                            // Every match on a line is reported, each with its 1-based line number
                            // and the script name.
                            foreach (Match match in dynamicsRegex.Matches(line))
                            {
                                errorMessage.AppendLine(
                                    $"{line.Substring(match.Index, match.Length)} found on line {lineNumber} of script source {item.Name}");
                            }
                        }
                    }
                }
                else
                {
                    // A missing script is reported as well, so a bad object list shows up at
                    // startup instead of failing later in ProcessSqlObject.
                    errorMessage.AppendLine("Script source missing: " + item.Name);
                }
            }

            // The builder starts with one AppendLine, so with a two-character newline any length
            // above 2 means at least one problem was added.
            if (errorMessage.Length > 2) { throw new Exception(errorMessage.ToString()); }
        }

        /// <summary>
        /// Holds the same texts that ProcessSqlObject and the step methods write as literals.
        /// </summary>
        private class StatusMessages
        {
            public const string
                InvalidObjectType = "Invalid Object Type",
                InvalidProcessStepType = "Invalid Process Step Type",
                ObjectDefinitionMissing = "Object definition missing",
                UnexpectedException = "Unexpected Exception";
        }
    }
}
