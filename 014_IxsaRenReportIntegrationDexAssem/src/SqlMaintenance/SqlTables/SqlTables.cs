/*
 * Manages a set of SQL table definitions. They come from the XML string in Data.OlympicSqlTables,
 * plus an optional tab-separated DevTables.txt whose rows take precedence. The class compares each
 * table's live checksum with its known versions, decides whether the table is current, missing or
 * upgradable, and then runs the matching create, upgrade, drop or proc-rebuild plan. ValidateTable
 * is the hub: ProcessSqlTable, GetTableDiagnosticInfo, RepairTableExtendedProperties and
 * StepSetTableProperties all call it to obtain a TableInfo. ProcessSqlTable first builds an
 * ordered ProcessSteps plan and then runs it, stopping at the first failed step. Creating or
 * dropping tables and procs is delegated to subscribers of the CreateDropTable and
 * CreateDropTableProcs events; all other work is SQL run through the shared DataAccess, whose
 * connection must be open at construction. Upgrade progress is written as table properties on both
 * the table and its backup, so a failed upgrade can be resumed.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using CsvHelper;
using IxsaRen.ReportIntegration.DexAssembly;
using IxsaRen.ReportIntegration.DexAssembly.Extensions;
using IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables
{
	/// <summary>
	/// Each instance holds the merged definitions in Tables. The static CurrentProductVersion is
	/// shared by all instances and is the version a table is stamped with once an upgrade
	/// completes.
	/// </summary>
	public class SqlTables
	{
		/// <summary>
		/// Prefix for the script that creates the temp table an intermediate transform writes into.
		/// The constructor appends the target version string formatted with the table's SQL name.
		/// </summary>
		public const string CreateTempTableScriptPrefix = "CreateTempTable_";
		/// <summary>
		/// Prefix for transform script names, which the constructor builds as prefix + SqlName +
		/// from-version code + to-version code.
		/// </summary>
		public const string TransformTableScriptPrefix = "Transform_";
		/// <summary>
		/// Backing cache for CurrentProductVersion; it is null until the getter first runs.
		/// </summary>
		private static Version currentProductVersionField;
		/// <summary>
		/// Shared connection wrapper used by every query in this class. LockDatabases calls
		/// Reconnect on it before every return.
		/// </summary>
		private readonly DataAccess dataAccess;

		public SqlTables(DataAccess dataAccess, bool isDebug)
		{
			// Both checks run before any state is set, so a closed connection makes construction
			// fail with ArgumentOutOfRangeException rather than failing on the first query.
			if (dataAccess == null) throw new ArgumentNullException("dataAccess");
			if (dataAccess.Connection.State != ConnectionState.Open)
				throw new ArgumentOutOfRangeException("dataAccess", "DataAccess.Connection.State is not open");

			this.dataAccess = dataAccess;

			// The XML is parsed up front, but its tables are merged only after the dev file has
			// been read, so that dev rows win any name clash.
			var ost = Deserialize(Data.OlympicSqlTables);
			this.Tables = new Collection<SqlTable>();

			// The dev file is optional; when it is absent, only the XML definitions are used.
			var devTablesPathname = Path.Combine(Dex.DataFolder, "DevTables.txt");
			if (File.Exists(devTablesPathname))
			{
				using (var textReader = File.OpenText(devTablesPathname))
				using (var reader = new CsvReader(textReader))
				{
					// Rows are tab-separated with no header row, and each field is trimmed, so
					// spaces around the tabs do not end up in table names or checksums.
					reader.Configuration.Delimiter = "\t";
					reader.Configuration.HasHeaderRecord = false;
					reader.Configuration.TrimOptions = CsvHelper.Configuration.TrimOptions.Trim;
					while (reader.Read())
					{
						// Rows with any other field count are skipped silently. A dev row is given
						// CurrentProductVersion as its version and the file's checksum as its
						// current checksum.
						if (reader.Context.Record.Length == 3)
						{
							// DevTables.txt: Name SqlName Checksum
							var st = new SqlTable(reader.Context.Record[0], reader.Context.Record[1], CurrentProductVersion, reader.Context.Record[2]);
							this.Tables.Add(st);
						}
					}
				}
			}

			// A table defined in both sources keeps the dev row. This name check ignores case,
			// whereas the indexer and ValidateTable match names case-sensitively.
			foreach (var osst in ost.Tables)
			{
				if (!this.Tables.Any(t => t.TableName.Equals(osst.Name, StringComparison.OrdinalIgnoreCase)))
				{
					// The current definition is the highest version. The next line takes every
					// other version in ascending order: for versions 1.0, 2.0 and 3.0, current is
					// 3.0 and all is [1.0, 2.0].
					var current = osst.TableVersions.OrderBy(t => t.Version).LastOrDefault();
					var all = osst.TableVersions.OrderByDescending(t => t.Version).Skip(1).Reverse().ToArray();

					var st = new SqlTable(osst.Name, osst.SqlName, current.Version, current.Checksum, osst.Transform);

					// Each entry describes one hop of the upgrade chain. With all = [1.0, 2.0] and
					// current 3.0, i=0 gives 1.0→2.0 with a create-temp script for 2.0, and i=1
					// gives 2.0→3.0 targeting the current version.
					for (var i = 0; i < all.Length; i++)
					{
						var previousVersion = all[i].Version;
						var thisVersion = i + 1 < all.Length ? all[i + 1].Version : st.CurrentVersion;
						var thisVersionCode = i + 1 < all.Length ? thisVersion.ToTableVersionString() : st.CurrentVersion.ToTableVersionString();
						// The last hop writes straight into the real table, so it gets an empty
						// create-temp name. Diagnostics and ValidateResources skip empty names.
						var createTempTableScriptName = (i + 1) != all.Length ? SqlTables.CreateTempTableScriptPrefix + thisVersion.ToTableVersionString(osst.SqlName) : string.Empty;
						var transformTableScriptName = SqlTables.TransformTableScriptPrefix + osst.SqlName + previousVersion.ToTableVersionString() + thisVersionCode;

						// The stored checksum is the one for the from-version. ValidateTable
						// matches a live checksum against it to recognise a table still at that
						// older version.
						st.PreviousVersions.Add(new PreviousVersion(previousVersion, all[i].Checksum, thisVersion, createTempTableScriptName, transformTableScriptName));
					}

					// Alter scripts are copied in definition order; ProcessSqlTable later adds one
					// AlterTable step per script in that same order.
					foreach (var osatst in osst.AlterTableScripts)
					{
						st.AlterTableScripts.Add(new AlterTableScript(osatst.DisplayName, osatst.ScriptName));
					}

					this.Tables.Add(st);
				}
			}

			// In debug mode, a missing or non-conforming script makes ValidateResources throw,
			// which fails construction.
			if (isDebug)
				ValidateResources();
		}

		#region Event Handling

		/// <summary>
		///   Creates or drops and creates a table.
		/// </summary>
		public event EventHandler<CreateDropTableEventArgs> CreateDropTable;

		/// <summary>
		///   Creates or drops and creates the procs for a table.
		/// </summary>
		public event EventHandler<CreateDropTableProcsEventArgs> CreateDropTableProcs;

		/// <summary>
		///   Indicates the start of a step with a status message.
		/// </summary>
		public event EventHandler<StatusUpdateEventArgs> StatusUpdate;

		/// <summary>
		/// Raises CreateDropTable synchronously and returns the same args object, so the caller
		/// reads whatever Status, DetailMessage and TableExisted the handler set. With no
		/// subscriber, or one that leaves Handled false, the args come back marked Failed.
		/// </summary>
		private CreateDropTableEventArgs OnCreateDropTable(string tableName, string dataPathname, TableOperation tableOperation)
		{
			var ea = new CreateDropTableEventArgs(tableName, dataPathname, tableOperation);
			{
				// The delegate is copied to a local before the null check, so an unsubscribe
				// between the check and the call cannot cause a null invocation.
				var handler = this.CreateDropTable;
				if (handler != null) handler(this, ea);
			}
			if (!ea.Handled)
			{
				ea.Status = Status.Failed;
				ea.DetailMessage = "CreateDropTable event was not handled";
			}
			return ea;
		}

		/// <summary>
		/// Same contract as OnCreateDropTable. Pass drop=true to drop the table's procs and false
		/// to create them.
		/// </summary>
		private CreateDropTableProcsEventArgs OnCreateDropTableProcs(string tableName, string dataPathname, bool drop)
		{
			var ea = new CreateDropTableProcsEventArgs(tableName, dataPathname, drop);
			{
				var handler = this.CreateDropTableProcs;
				if (handler != null) handler(this, ea);
			}
			if (!ea.Handled)
			{
				ea.Status = Status.Failed;
				ea.DetailMessage = "CreateDropTableProcs event was not handled";
			}
			return ea;
		}

		/// <summary>
		/// Progress messages are tagged with ProcessType.Tables and the caller's itemIndex. They
		/// are dropped when nobody is subscribed.
		/// </summary>
		private void OnStatusUpdate(int itemIndex, string statusMessage)
		{
			var handler = this.StatusUpdate;
			if (handler != null)
				handler(this, new StatusUpdateEventArgs(ProcessType.Tables, itemIndex, statusMessage));
		}

		#endregion

		/// <summary>
		/// Parsed from its literal on first access and cached thereafter. ValidateTable reports it
		/// as the verified version of a table whose checksum matches the current definition.
		/// </summary>
		public static Version CurrentProductVersion
		{
			get
			{
				if (currentProductVersionField == null)
				{
					SqlTables.currentProductVersionField = Version.Parse("16.1.1");
				}
				return currentProductVersionField;
			}
		}

		/// <summary>
		/// False when dataAccess or its Connection is null, as well as when the connection is not
		/// open.
		/// </summary>
		public bool IsConnected { get {return this.dataAccess?.Connection?.State == ConnectionState.Open;}}
		public Collection<SqlTable> Tables { get; set; }
		/// <summary>
		/// Exact, case-sensitive match. Returns null when the name is unknown or Tables is null.
		/// </summary>
		public SqlTable this[string name] { get {return this.Tables?.FirstOrDefault(t => t.TableName == name);} }

		public static string GetTableUpgradeStepDescription(TableUpgradeStep tableUpgradeStep)
		{
			return tableUpgradeStep.GetDescription();
		}

		public static string GetTableStateDescription(TableState tableState)
		{
			return tableState.GetDescription();
		}

		/// <summary>
		/// Builds a plain-text report for one table. Any exception, including one from the
		/// diagnostic query, becomes the returned text instead of propagating.
		/// </summary>
		public string GetTableDiagnosticInfo(string databaseName, string tableName)
		{
			try
			{
				// Uses the same exact-name lookup as ValidateTable, so a name that fails here
				// would also fail validation.
				var st = this.Tables.FirstOrDefault(t => t.TableName == tableName);
				if (st == null)
				{
					return "Unable to find SqlTable object for table name " + tableName;
				}

				var report = new Report();

				// A failed validation does not stop the report: its exception or message is
				// written, and the database detail and script sections follow.
				var validateTableResponse = ValidateTable(databaseName, tableName);
				report.AddHeader("Validate Result");
				if (validateTableResponse.Success == true)
				{
					report.AddLine("BackupDateTime", validateTableResponse.TableInfo.BackupDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
					report.AddLine("BackupExists", validateTableResponse.TableInfo.BackupExists.ToYesNoString());
					report.AddLine("BackupOfVersion", validateTableResponse.TableInfo.BackupOfVersion.ToString(3, false));
					report.AddLine("BackupRecordCount", validateTableResponse.TableInfo.BackupRecordCount.ToString());
					report.AddLine("BackupTableSqlName", validateTableResponse.TableInfo.BackupTableSqlName);
					report.AddLine("Checksum", validateTableResponse.TableInfo.Checksum);
					report.AddLine("CurrentProductVersion", CurrentProductVersion.ToString(3, false));
					report.AddLine("Exists", validateTableResponse.TableInfo.Exists.ToYesNoString());
					report.AddLine("FullyQualifiedName", validateTableResponse.TableInfo.FullyQualifiedName);
					report.AddLine("IsCurrentVersion", validateTableResponse.TableInfo.IsCurrentVersion.ToYesNoString());
					report.AddLine("IsPreviousVersion", validateTableResponse.TableInfo.IsPreviousVersion.ToYesNoString());
					report.AddLine("PreviousUpgradeFailed", validateTableResponse.TableInfo.PreviousUpgradeFailed.ToYesNoString());
					report.AddLine("RecordCount", validateTableResponse.TableInfo.RecordCount.ToString());
					report.AddLine("ReportedVersion", validateTableResponse.TableInfo.ReportedVersion.ToString(3, false));
					report.AddLine("TableName", validateTableResponse.TableInfo.TableName);
					report.AddLine("TableSqlName", validateTableResponse.TableInfo.TableSqlName);
					report.AddLine("TableState", validateTableResponse.TableInfo.TableState.ToString());
					report.AddLine("TableVersion", validateTableResponse.TableInfo.TableVersion.ToString(3, false));
					report.AddLine("Transform", validateTableResponse.TableInfo.Transform.ToYesNoString());
					report.AddLine("TransformStartAtVersion", validateTableResponse.TableInfo.TransformStartAtVersion.ToString());
					report.AddLine("UpgradeStartAtStep", validateTableResponse.TableInfo.UpgradeStartAtStep.ToString());
					report.AddLine("UpgradeStepCompleted", validateTableResponse.TableInfo.UpgradeStepCompleted.ToString());
					report.AddLine("VerifiedVersion", validateTableResponse.TableInfo.VerifiedVersion.ToString(3, false));
				}
				else if (validateTableResponse.Exception != null)
				{
					report.AddException(validateTableResponse.Exception.ToString());
				}
				else
				{
					report.AddException(validateTableResponse.Message);
				}

				// Each row returned by the procedure is one property of either the table or its
				// backup.
				using (var command = this.dataAccess.CreateSqlCommand(Process.GetTableDiagnosticInfo, databaseName))
				{
					command.AddString("@TableSqlName", 128, st.TableSqlName);
					command.AddString("@CurrentProductVersion", 20, CurrentProductVersion.ToString(3, false));
					using (var reader = command.ExecuteReader())
					{
						// A header is written whenever TableId differs from the previous row's
						// value, starting the comparison from 0, so consecutive rows for the same
						// table share one header.
						int groupTableId = 0;
						while (reader.Read())
						{
							// A null TableId becomes -1, which still differs from 0 and is
							// labelled as backup detail.
							var tableId = reader.GetInt("TableId") ?? -1;
							var tableSqlName = reader.GetString("TableSqlName");
							// A PropertyType of 2 is passed to AddLine as its boolean flag; every
							// other value, including null, passes false.
							var propertyType = reader.GetInt("PropertyType") == 2;
							var propertyName = reader.GetString("PropertyName");
							var propertyValue = reader.GetString("PropertyValue");

							if (tableId != groupTableId)
							{
								groupTableId = tableId;
								report.AddHeader(tableId == 1 ? "Table Detail" : "Backup Table Detail");
								report.AddLine("TableSqlName", tableSqlName);
							}

							report.AddLine(propertyName, propertyValue, propertyType);
						}
					}
				}

				// Previous checksums are listed oldest first, then the current checksum on a line
				// that shows both the definition version and CurrentProductVersion.
				report.AddHeader("Checksums");
				foreach (var pv in st.PreviousVersions.OrderBy(pv => pv.Version))
				{
					report.AddLine("Version " + pv.Version.ToString(3, false), pv.Checksum);
				}

				report.AddLine("Version " + st.CurrentVersion.ToString(3, false) + " (" + CurrentProductVersion.ToString(3, false) + ")", st.CurrentChecksum);

				// Each alter script gets its own header. Exists is reported by whether Sql.Tables
				// returns a non-null script text for that name.
				foreach (var item in st.AlterTableScripts)
				{
					report.AddHeader("Alter Table Script");
					report.AddLine("Display Name", item.DisplayName);
					report.AddLine("Script Name", item.ScriptName);
					report.AddLine("Exists", (Sql.Tables.GetString(item.ScriptName) != null).ToYesNoString());
				}

				// Temp and transform scripts are relevant only to transform tables, so both
				// sections are skipped otherwise.
				if (st.Transform)
				{
					foreach (var pv in st.PreviousVersions.OrderBy(pv => pv.Version))
					{
						// The hop into the current version has an empty create-temp name, so it
						// never appears in this section.
						if (!string.IsNullOrWhiteSpace(pv.CreateTempTableScriptName))
						{
							report.AddHeader("Create Temp Table Script");
							report.AddLine("Script Name", pv.CreateTempTableScriptName);
							report.AddLine("For Version", pv.NextVersion.ToString(3, false));
							report.AddLine("Exists", (Sql.Tables.GetString(pv.CreateTempTableScriptName) != null).ToYesNoString());
						}
					}
				}

				if (st.Transform)
				{
					foreach (var pv in st.PreviousVersions.OrderBy(pv => pv.Version))
					{
						if (!string.IsNullOrWhiteSpace(pv.TransformTableScriptName))
						{
							report.AddHeader("Transform Table Script");
							report.AddLine("Script Name", pv.TransformTableScriptName);
							report.AddLine("From Version", pv.Version.ToString(3, false));
							report.AddLine("To Version", pv.NextVersion.ToString(3, false));
							report.AddLine("Exists", (Sql.Tables.GetString(pv.TransformTableScriptName) != null).ToYesNoString());
						}
					}
				}
				return report.ToString();
			}
			catch(Exception ex)
			{
				return ex.ToString();
			}
		}

		/// <summary>
		///   Lock or unlock databases.
		/// </summary>
		/// <param name="databases"> The database collection. </param>
		/// <param name="lockDatabase"> Indicates that the databases are to be locked; otherwise they are to be unlocked. </param>
		/// <returns> True if successful. </returns>
		public Response LockDatabases(DatabaseCollection databases, bool lockDatabase)
		{
			try
			{
				// Locking needs a preliminary server-wide check; unlocking goes straight to the
				// per-database loop below.
				if (lockDatabase)
				{
					// check for users logged in other than sa, dynsa
					var okToLock = false;
					// The check is an output parameter on the system database. A null result
					// counts as not OK.
					using (var command = this.dataAccess.CreateSqlCommand(Process.GetOkToLock, UseDatabase.System))
					{
						command.AddBoolean("@OkToLock");
						command.ExecuteNonQuery();
						okToLock = command.GetBoolean("@OkToLock") == true;
					}
					if (okToLock)
					{
						var allSucceeded = true;
						// Only databases whose Selected flag is set are locked. The loop stops at
						// the first failure.
						foreach (var database in databases.Where(d => d.Selected))
						{
							using (var command = this.dataAccess.CreateSqlCommand(Process.LockDatabase, UseDatabase.System))
							{
								command.AddString("@DatabaseName", 128, database.DatabaseName);
								command.AddBoolean("@Success");
								command.ExecuteNonQuery();
								if (command.GetBoolean("@Success") != true)
								{
									allSucceeded = false;
									break;
								}
							}
						}

						// On a partial failure, every selected database is sent through unlock,
						// including those that were never reached. The unlock call's own result is
						// ignored.
						if (!allSucceeded)
						{
							this.LockDatabases(databases, false);
							this.dataAccess.Reconnect();
							return new Response("Failed to lock databases");
						}
						this.dataAccess.Reconnect();
						return new Response();
					}

					// Reached when the preliminary check fails; no database is touched in that
					// case.
					this.dataAccess.Reconnect();
					return new Response("Unable to lock databases. A user other than SA or DYNSA are currently logged in");
				}

				{
					// unlock
					var anyFailed = false;
					// Unlike locking, unlocking keeps going after a failure, so every selected
					// database gets an attempt and the failures are reported together.
					foreach (var database in databases.Where(d => d.Selected))
					{
						using (var command = this.dataAccess.CreateSqlCommand(Process.UnlockDatabase, UseDatabase.System))
						{
							command.AddString("@DatabaseName", 128, database.DatabaseName);
							command.AddBoolean("@Success");
							command.ExecuteNonQuery();
							if (command.GetBoolean("@Success") != true)
							{
								anyFailed = true;
							}
						}
					}

					if (anyFailed)
					{
						this.dataAccess.Reconnect();
						return new Response("One or more databases failed to unlock");
					}
					this.dataAccess.Reconnect();
					return new Response();
				}
			}
			catch (Exception ex)
			{
				// The exception path also reconnects, so every exit from this method calls
				// Reconnect.
				this.dataAccess.Reconnect();
				return new Response("Unexpected Exception", ex);
			}
		}

		/// <summary>
		/// Validates the table, builds a ProcessSteps plan for the requested operation, then runs
		/// the steps in order. It returns at the first failed step with the steps so far, so the
		/// caller can see which step stopped the run.
		/// </summary>
		public ProcessSqlTableResponse ProcessSqlTable(int itemIndex, TableProcessType tableProcessType, string tableName, string dataPathname)
		{
			try
			{
				var databaseName = string.Empty;
				var noVerify = false;
				ValidateTableResponse validateTableResponse = null;
				TableInfo tableInfo = null;
				// dataPathname must have exactly three slash-separated parts, and only the first
				// is used here, as the database name. For example, "DB1/x/y" gives "DB1", while
				// "DB1/x" is rejected.
				var pathnames = dataPathname.Split('/');
				if (pathnames.Length == 3)
				{
					databaseName = pathnames[0];
				}
				else
				{
					return new ProcessSqlTableResponse(Status.Failed,
					                                   "Parse DataPathname Failed",
					                                   "Parse DataPathname Failed: " + dataPathname,
					                                   (ProcessSteps) null);
				}

				validateTableResponse = ValidateTable(databaseName, tableName);
				if (!validateTableResponse.Success)
				{
					if (validateTableResponse.Exception != null)
					{
						return new ProcessSqlTableResponse(Status.Failed, "Validate Table Failed", validateTableResponse.Exception, (ProcessSteps) null);
					}
					return new ProcessSqlTableResponse(Status.Failed, "Validate Table Failed", validateTableResponse.Message, (ProcessSteps) null);
				}
				
				// A successful validation always carries TableInfo; this guard turns a missing one
				// into a failed response instead of a null dereference below.
				if (validateTableResponse.TableInfo == null)
				{
					return new ProcessSqlTableResponse(Status.Failed,
					                                   "ValidateTable.TableInfo is null",
					                                   validateTableResponse.Message,
					                                   (ProcessSteps) null);
				}

				tableInfo = validateTableResponse.TableInfo;
				var processSteps = new ProcessSteps();
				// Steps are keyed by this running counter, starting at 0, so processSteps[0] is
				// the first step added.
				var stepNum = 0;

				// Shared tail for every create path. The argument is the upgrade step to record:
				// null makes StepSetTableProperties revalidate the table and set or remove its
				// version, while Create records upgrade progress.
				Action<TableUpgradeStep?> steps = tableUpgradeStep =>
				{
					processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.CreateTable));

					foreach (var item in tableInfo.AlterTableScripts)
					{
						processSteps.Add(stepNum++, new AlterTableProcessStep(item.DisplayName, item.ScriptName));
						// noVerify is captured by the lambda but read only when the CreateTable
						// step executes in the run loop. By then every step has been built, so any
						// alter script makes the earlier CreateTable step run as CreateNoVerify.
						noVerify = true;
					}

					processSteps.Add(stepNum++, new SetTablePropertiesProcessStep(tableUpgradeStep));
					processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.GrantTablePermissions));
					processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.GrantTableProcPermissions));
					processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.BindColumnDefaults));
				};

				switch (tableProcessType)
				{
					// A plain create does not check TableState, so whether the table may be
					// created is left to the CreateDropTable handler.
					case TableProcessType.Create:
						steps(null);
						break;

					case TableProcessType.Upgrade:

						// Upgrading is refused unless ValidateTable chose Upgrade. In that case
						// UpgradeStartAtStep and TransformStartAtVersion are also set.
						if (tableInfo.TableState != TableState.Upgrade)
						{
							return new ProcessSqlTableResponse(Status.Failed,
							                                   "Invalid Table State",
							                                   string.Format("Table State is invalid for Upgrade operation: {0}", tableInfo.TableState),
							                                   (ProcessSteps) null);
						}

						if (tableInfo.Transform)
						{
							// The goto chain means the plan includes every stage from the resume
							// point onward. Backup yields backup, drop, create and transform;
							// Create yields only create and transform.
							switch (tableInfo.UpgradeStartAtStep)
							{
								case TableUpgradeStep.Backup:
									processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.BackupTable));
									processSteps.Add(stepNum++, new SetTablePropertiesProcessStep(TableUpgradeStep.Backup));
									goto case TableUpgradeStep.Drop;

								case TableUpgradeStep.Drop:
									processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.DropTable));
									processSteps.Add(stepNum++, new SetTablePropertiesProcessStep(TableUpgradeStep.Drop));
									goto case TableUpgradeStep.Create;

								// This records Create progress so that, after a failure,
								// ValidateTable can resume at the transform. The Create step also
								// stores the backup table name on the new table.
								case TableUpgradeStep.Create:
									steps(TableUpgradeStep.Create);
									goto case TableUpgradeStep.Transform;

								// The transform stage is reached by falling through from an
								// earlier case or directly, when ValidateTable resumes at
								// Transform.
								case TableUpgradeStep.Transform:
									var removeTempTables = new Collection<string>();
									// The chain starts at the version the backup holds. Given hops
									// 1.0→2.0 and 2.0→3.0 with a start of 2.0, only the 2.0→3.0
									// hop runs, reading the backup and writing the real table with
									// no temp tables.
									var transforms = tableInfo.PreviousVersions.Where(pv => pv.Version >= tableInfo.TransformStartAtVersion).OrderBy(pv => pv.Version).ToArray();
									for (int i = 0; i < transforms.Length; i++)
									{
										// Only the first transform reads from a non-temp source
										// (the backup); every later source is a temp table that
										// the step before it created, so those temp sources are
										// dropped once they have been read. With three
										// transforms, i=0 has a real source and a temp
										// destination, i=1 has temp on both sides, and i=2 has a
										// temp source and the real table as its destination.
										var sourceIsTemp = i != 0;
										// The last transform writes into the real table; every
										// earlier one writes into a temp table.
										var destinationIsTemp = (i + 1) != transforms.Length;

										var step = new TransformTableProcessStep(tableInfo.TableSqlName, tableInfo.BackupTableSqlName, transforms[i], sourceIsTemp, destinationIsTemp);

										// The collection name notwithstanding, it gathers the
										// names of missing scripts, both create-temp and
										// transform. All hops are checked before returning, so one
										// response lists every missing script.
										if (step.DestinationIsTemp && Sql.Tables.GetString(step.CreateTempTableScriptName) == null)
										{
											step.Status = Status.Failed;
											step.StatusMessage = "Script Missing";
											removeTempTables.Add(step.CreateTempTableScriptName);
										}

										if (Sql.Tables.GetString(step.TransformTableScriptName) == null)
										{
											step.Status = Status.Failed;
											step.StatusMessage = "Script Missing";
											removeTempTables.Add(step.TransformTableScriptName);
										}

										processSteps.Add(stepNum++, step);
									}
									processSteps.Add(stepNum++, new SetTablePropertiesProcessStep(TableUpgradeStep.Transform));

									// When any script is missing, the plan is returned as Failed
									// before any step runs, so the table is not backed up or
									// dropped.
									if (removeTempTables.Count > 0)
									{
										return new ProcessSqlTableResponse(Status.Failed, "Script not found", "Scripts not found:" + "\r\n  " + string.Join("\r\n  ", removeTempTables.OrderBy(s => s)), processSteps);
									}

									break;

								default:
									return new ProcessSqlTableResponse(Status.Failed,
									                                   "Invalid UpgradeStartAtStep",
									                                   string.Format("Invalid UpgradeStartAtStep: {0}", tableInfo.UpgradeStartAtStep),
									                                   processSteps);
							}
						}
						else
						{
							// A non-transform table has no data carried across: it is dropped and
							// recreated from scratch.
							processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.DropTable));
							steps(null);
						}
						break;

					// A dropped table keeps no properties, so no SetTableProperties step follows.
					case TableProcessType.Drop:
						processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.DropTable));
						break;

					// Procs are dropped and recreated, then granted permissions; the table itself
					// is left untouched.
					case TableProcessType.RebuildProcs:
						processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.DropTableProcs));
						processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.CreateTableProcs));
						processSteps.Add(stepNum++, new ProcessStep(ProcessStepType.GrantTableProcPermissions));
						break;
				}

				// Steps run in the order processSteps.Values yields them. Each Step method reports
				// its outcome only through the step's Status, messages and Exception.
				foreach (var step in processSteps.Values)
				{
					var alterTableProcessStep = step as AlterTableProcessStep;
					var setTablePropertiesProcessStep = step as SetTablePropertiesProcessStep;
					var transformTableProcessStep = step as TransformTableProcessStep;

					// Hidden steps still run; they just send no status update.
					if (!step.Hidden)
						this.OnStatusUpdate(itemIndex, step.ProcessingMessage);

					switch (step.Type)
					{
						case ProcessStepType.AlterTable:
							this.StepAlterTable(alterTableProcessStep, databaseName);
							break;
						case ProcessStepType.BackupTable:
							this.StepBackupTable(step, databaseName, tableInfo);
							break;
						case ProcessStepType.BindColumnDefaults:
							this.StepBindDefaults(step, databaseName, tableInfo);
							break;
						case ProcessStepType.CreateTable:
							this.StepCreateTable(step, tableInfo, dataPathname, noVerify);
							break;
						case ProcessStepType.CreateTableProcs:
							this.StepCreateTableProcs(step, databaseName, tableInfo, dataPathname);
							break;
						case ProcessStepType.DropTable:
							this.StepDropTable(step, tableInfo, dataPathname);
							break;
						case ProcessStepType.DropTableProcs:
							this.StepDropTableProcs(step, databaseName, tableInfo, dataPathname);
							break;
						case ProcessStepType.GrantTablePermissions:
							this.StepGrantTable(step, databaseName, tableInfo);
							break;
						case ProcessStepType.GrantTableProcPermissions:
							this.StepGrantTableProcs(step, databaseName, tableInfo);
							break;
						case ProcessStepType.SetTableProperties:
							this.StepSetTableProperties(setTablePropertiesProcessStep, databaseName, tableInfo);
							break;
						case ProcessStepType.TransformTable:
							this.StepTransformTable(transformTableProcessStep, databaseName);
							break;
						default:
							return new ProcessSqlTableResponse(Status.Failed,
							                                   "Invalid ProcessStepType",
							                                   string.Format("Invalid ProcessStepType: {0}", step.Type),
							                                   (ProcessSteps) null);
					}
					// Only Failed stops the run. A Warning status from a create or drop handler
					// lets later steps continue.
					if (step.Status == Status.Failed)
					{
						if (step.Exception != null)
						{
							return new ProcessSqlTableResponse(Status.Failed, string.Format("{0} {1}", step.TypeDescription, Status.Failed), step.Exception, processSteps);
						}
						return new ProcessSqlTableResponse(Status.Failed, string.Format("{0} {1}", step.TypeDescription, Status.Failed), step.DetailMessage, processSteps);
					}
				}

				// A drop whose handler reported Warning is returned as a Warning response. Its
				// short status message is the detail message passed through Truncate(40).
				if (tableProcessType == TableProcessType.Drop && processSteps.Count > 0 && processSteps[0].Status == Status.Warning)
				{
					processSteps[0].StatusMessage = processSteps[0].DetailMessage.Truncate(40);
					return new ProcessSqlTableResponse(Status.Warning, processSteps[0].StatusMessage, processSteps[0].DetailMessage, processSteps);
				}

				// Reached when no step failed, and also when the plan has no steps, which happens
				// for any TableProcessType not listed in the switch.
				return new ProcessSqlTableResponse(processSteps);
			}
			catch (Exception ex)
			{
				return new ProcessSqlTableResponse(Status.Failed, "Unexpected Exception", ex, (ProcessSteps) null);
			}
		}

		/// <summary>
		/// Turns the XML definition string into the OlympicSqlTables graph the constructor walks.
		/// </summary>
		private static OlympicSqlTables Deserialize(string xml)
		{
			var xs = new XmlSerializer(typeof(OlympicSqlTables));
			using (TextReader textReader = new StringReader(xml))
			{
				return (OlympicSqlTables) xs.Deserialize(textReader);
			}
		}

		private bool? RemoveTableProperty(string databaseName, string tableSqlName, string propertyName)
		{
			using (var command = this.dataAccess.CreateSqlCommand(Process.RemoveTableProperty, databaseName))
			{
				command.AddString("@TableSqlName", 128, tableSqlName);
				command.AddString("@PropertyName", 128, propertyName);
				command.AddBoolean("@Success");
				command.ExecuteNonQuery();
				return command.GetBoolean("@Success");
			}
		}

		/// <summary>
		/// Rewrites the version and completed-step properties for a table whose checksum already
		/// matches the current definition. A table that validates but is not current is left alone,
		/// and success is still returned.
		/// </summary>
		public Response RepairTableExtendedProperties(string databaseName, string tableName)
		{
			var validateTableReponse = this.ValidateTable(databaseName, tableName);
			if (validateTableReponse.Success)
			{
				if (validateTableReponse.TableInfo.IsCurrentVersion)
				{
					this.SetTableProperty(databaseName, validateTableReponse.TableInfo.TableSqlName, SqlTables.TablePropertyName.TableVersion, CurrentProductVersion.ToString(3, false));
					this.SetTableProperty(databaseName, validateTableReponse.TableInfo.TableSqlName, SqlTables.TablePropertyName.UpgradeStepCompleted, TableUpgradeStep.Transform.GetName());
				}
			}
			else
			{
				return new Response(validateTableReponse.Message, validateTableReponse.Exception);
			}

			return new Response();
		}

		/// <summary>
		/// All three strings are sent as 128-character parameters. As with RemoveTableProperty,
		/// callers count any result other than true as a failed write.
		/// </summary>
		private bool? SetTableProperty(string databaseName, string tableSqlName, string propertyName, string propertyValue)
		{
			using (var command = this.dataAccess.CreateSqlCommand(Process.SetTableProperty, databaseName))
			{
				command.AddString("@TableSqlName", 128, tableSqlName);
				command.AddString("@PropertyName", 128, propertyName);
				command.AddString("@PropertyValue", 128, propertyValue);
				command.AddBoolean("@Success");
				command.ExecuteNonQuery();
				return command.GetBoolean("@Success");
			}
		}

		private void StepAlterTable(AlterTableProcessStep step, string databaseName)
		{
			try
			{
				var AlterTableEx = Sql.Tables.GetString(step.ScriptName);
				if (AlterTableEx != null)
				{
					using (var command = this.dataAccess.CreateSqlCommand(AlterTableEx, databaseName))
					{
						command.AddInt("@Result");
						command.AddString("@ResultMessage", 128);
						command.ExecuteNonQuery();

						const int alterExAltered = 0;
						const int alterExCreated = 1;
						const int alterExSkipped = 2;
						const int alterExFailed = -1;

						// A null @Result is mapped to the failed value, so a script that never
						// sets it lands in the default branch.
						var result = command.GetInt("@Result") ?? alterExFailed;
						var resultMessage = command.GetString("@ResultMessage");

						switch (result)
						{
							case alterExAltered:
							case alterExCreated:
								step.Status = Status.OK;
								step.StatusMessage = string.Format("{0}", Status.OK);
								step.DetailMessage = resultMessage ?? string.Empty;
								break;

							// A skipped alteration stops the run just like a failure, with the
							// script's own message as the detail.
							case alterExSkipped:
								step.Status = Status.Failed;
								step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
								step.DetailMessage = resultMessage ?? "Unknown Error";
								break;

							default:
								step.Status = Status.Failed;
								step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
								step.DetailMessage = string.Format("Invalid alter table result value: {0}", result);
								break;
						}
					}
				}
				else
				{
					step.Status = Status.Failed;
					step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
					step.DetailMessage = "Alter table script not found: " + step.ScriptName;
				}
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		/// <summary>
		/// Copies the table into BackupTableSqlName, which ValidateTable chose as an unused name.
		/// The row count is shown only in the OK message.
		/// </summary>
		private void StepBackupTable(ProcessStep step, string databaseName, TableInfo tableInfo)
		{
			try
			{
				using (var command = this.dataAccess.CreateSqlCommand(Process.BackupTable, databaseName))
				{
					command.CommandTimeout = 0; // 0 - wait indefinitely for enormous tables
					command.AddString("@TableSqlName", 128, tableInfo.TableSqlName);
					command.AddString("@BackupTableSqlName", 128, tableInfo.BackupTableSqlName);
					command.AddInt("@BackupRecordCount");
					command.AddBoolean("@Error");
					command.AddString("@ErrorMessage", 128);
					command.ExecuteNonQuery();
					// Only an explicit false counts as success; a null @Error falls to the failure
					// branch.
					if (command.GetBoolean("@Error") == false)
					{
						var backupRecordCount = command.GetInt("@BackupRecordCount") ?? -1;
						step.Status = Status.OK;
						step.StatusMessage = string.Format("{0} ({1} records)", Status.OK, backupRecordCount);
					}
					else
					{
						step.Status = Status.Failed;
						step.StatusMessage = command.GetString("@ErrorMessage") ?? "Unknown";
					}
				}
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		private void StepBindDefaults(ProcessStep step, string databaseName, TableInfo tableInfo)
		{
			try
			{
				using (var command = this.dataAccess.CreateSqlCommand(Process.BindTableDefaults, databaseName))
				{
					command.AddString("@TableSqlName", 128, tableInfo.TableSqlName);
					command.AddBoolean("@Success");
					command.ExecuteNonQuery();
					if (command.GetBoolean("@Success") == true)
					{
						step.Status = Status.OK;
						step.StatusMessage = string.Format("{0}", Status.OK);
					}
					else
					{
						step.Status = Status.Failed;
						step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
					}
				}
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		/// <summary>
		/// Table creation itself is done by the CreateDropTable handler. The step copies the
		/// handler's status, so a Warning from the handler passes through without stopping the run.
		/// </summary>
		private void StepCreateTable(ProcessStep step, TableInfo tableInfo, string dataPathname, bool noVerify)
		{
			try
			{
				// noVerify is true when the table has alter scripts; see the steps lambda in
				// ProcessSqlTable.
				var eventArgs = this.OnCreateDropTable(tableInfo.TableName, dataPathname, noVerify ? TableOperation.CreateNoVerify : TableOperation.Create);
				var suffix = eventArgs.TableExisted ? " (Existed)" : string.Empty;
				step.Status = eventArgs.Status;
				// Any status other than OK gets the failed message, even when the status itself is
				// kept as Warning.
				step.StatusMessage = eventArgs.Status == Status.OK ? string.Format("{0}{1}", Status.OK, suffix) : string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.DetailMessage = eventArgs.DetailMessage;
				step.TableExisted = eventArgs.TableExisted;
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		/// <summary>
		/// Dropping goes through the handler as well. A Warning it sets is what ProcessSqlTable
		/// turns into a Warning response for a plain drop.
		/// </summary>
		private void StepDropTable(ProcessStep step, TableInfo tableInfo, string dataPathname)
		{
			try
			{
				var eventArgs = this.OnCreateDropTable(tableInfo.TableName, dataPathname, TableOperation.Drop);
				step.Status = eventArgs.Status;
				step.StatusMessage = eventArgs.Status == Status.OK ? string.Format("{0}", Status.OK) : string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.DetailMessage = eventArgs.DetailMessage;
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		/// <summary>
		/// After the handler creates the procs, success is confirmed by counting matching procs in
		/// the database. Zero matches fails the step even if the handler reported OK.
		/// </summary>
		private void StepCreateTableProcs(ProcessStep step, string databaseName, TableInfo tableInfo, string dataPathname)
		{
			try
			{
				var eventArgs = this.OnCreateDropTableProcs(tableInfo.TableName, dataPathname, false);
				if (eventArgs.Status == Status.OK)
				{
					// The pattern uses the first 19 characters of the table name, with [_]
					// matching a literal underscore. For a 22-character name
					// ABCDEFGHIJKLMNOPQRSTUV, the pattern is zDP[_]ABCDEFGHIJKLMNOPQRS%. The count
					// covers every matching proc, not just newly created ones.
					const string countProceduresSql = "select @CreateCount = count(*) from sys.objects where type = 'P' and name like replace('zDP[_]{0}%', '{0}', substring(@TableSqlName, 1, 19));";
					using (var command = this.dataAccess.CreateSqlCommand(countProceduresSql, databaseName))
					{
						command.AddString("@TableSqlName", 128, tableInfo.TableSqlName);
						command.AddInt("@CreateCount");
						command.ExecuteNonQuery();
						var createCount = command.GetInt("@CreateCount") ?? 0;
						if (createCount > 0)
						{
							step.Status = Status.OK;
							step.StatusMessage = string.Format("{0} ({1} Procs)", Status.OK, createCount);
						}
						else
						{
							step.Status = Status.Failed;
							step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
							step.DetailMessage = "No procs were created";
						}
					}
				}
				else
				{
					step.Status = Status.Failed;
					step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
					step.DetailMessage = eventArgs.DetailMessage;
				}
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		/// <summary>
		/// Counts matching procs before and after the handler drops them, and reports the
		/// difference as the number dropped.
		/// </summary>
		private void StepDropTableProcs(ProcessStep step, string databaseName, TableInfo tableInfo, string dataPathname)
		{
			try
			{
				const string countProceduresSql = "select @ProcCount = count(*) from sys.objects where type = 'P' and name like replace('zDP[_]{0}%', '{0}', substring(@TableSqlName, 1, 19));";
				var countBeforeDrop = 0;
				var countAfterDrop = 0;

				using (var command = this.dataAccess.CreateSqlCommand(countProceduresSql, databaseName))
				{
					command.AddString("@TableSqlName", 128, tableInfo.TableSqlName);
					command.AddInt("@ProcCount");
					command.ExecuteNonQuery();
					countBeforeDrop = command.GetInt("@ProcCount") ?? 0;
				}

				var eventArgs = this.OnCreateDropTableProcs(tableInfo.TableName, dataPathname, true);

				// Only Failed stops the step; a Warning from the handler is still counted and
				// reported OK.
				if (eventArgs.Status == Status.Failed)
				{
					step.Status = Status.Failed;
					step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
					step.DetailMessage = eventArgs.DetailMessage;
					return;
				}

				using (var command = this.dataAccess.CreateSqlCommand(countProceduresSql, databaseName))
				{
					command.AddString("@TableSqlName", 128, tableInfo.TableSqlName);
					command.AddInt("@ProcCount");
					command.ExecuteNonQuery();
					countAfterDrop = command.GetInt("@ProcCount") ?? 0;
				}

				step.Status = Status.OK;
				// For example, 12 procs before and 0 after reports "(12 Procs)". Procs the handler
				// leaves behind simply reduce the count.
				step.StatusMessage = string.Format("{0} ({1} Procs)", Status.OK, countBeforeDrop - countAfterDrop);
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		private void StepGrantTable(ProcessStep step, string databaseName, TableInfo tableInfo)
		{
			try
			{
				using (var command = this.dataAccess.CreateSqlCommand(Process.GrantTablePermissions, databaseName))
				{
					command.AddString("@TableSqlName", 128, tableInfo.TableSqlName);
					command.AddBoolean("@GrantSuccess");
					command.AddString("@PermissionsSet", 20);
					command.ExecuteNonQuery();
					if (command.GetBoolean("@GrantSuccess") == true)
					{
						step.Status = Status.OK;
						step.StatusMessage = string.Format("{0}", Status.OK);
					}
					else
					{
						step.Status = Status.Failed;
						step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
						// On failure, the detail message shows the permission codes the procedure
						// found next to the expected set.
						step.DetailMessage = "Permissions Set " + command.GetString("@PermissionsSet") + ", Should be: [DL][IN][RF][SL][UP]";
					}
				}
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		private void StepGrantTableProcs(ProcessStep step, string databaseName, TableInfo tableInfo)
		{
			try
			{
				using (var command = this.dataAccess.CreateSqlCommand(Process.GrantTableProcPermissions, databaseName))
				{
					command.AddString("@TableSqlName", 128, tableInfo.TableSqlName);
					command.AddBoolean("@GrantSuccess");
					command.AddInt("@GrantCount");
					command.ExecuteNonQuery();
					if (command.GetBoolean("@GrantSuccess") == true)
					{
						// A null @GrantCount shows as -1 in an otherwise OK message.
						var grantCount = command.GetInt("@GrantCount") ?? -1;
						step.Status = Status.OK;
						step.StatusMessage = string.Format("{0} ({1} Procs)", Status.OK, grantCount);
					}
					else
					{
						step.Status = Status.Failed;
						step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
					}
				}
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		// ReSharper disable once InconsistentNaming
		private static class TablePropertyName
		{
			public const string BackupTableSqlName = "BackupTableSqlName";
			/// <summary>
			/// The stored property name is ProcessStepCompleted, and
			/// BackupTablePropertyName.UpgradeStepCompleted uses the same string, so the table and
			/// its backup carry one shared progress property.
			/// </summary>
			public const string UpgradeStepCompleted = "ProcessStepCompleted";
			public const string TableVersion = "TableVersion";
		}

		// ReSharper disable once InconsistentNaming
		private static class BackupTablePropertyName
		{
			/// <summary>
			/// These four are written only on the backup table, and only when the Backup step
			/// completes.
			/// </summary>
			public const string BackupDateTime = "BackupDateTime";
			public const string BackupOfTableSqlName = "BackupOfTableSqlName";
			public const string BackupOfVersion = "BackupOfVersion";
			public const string BackupByVersion = "BackupByVersion";
			public const string UpgradeStepCompleted = "ProcessStepCompleted";
		}

		/// <summary>
		/// Works in two modes. With an upgrade step, it records upgrade progress on the table and
		/// its backup. Without one, it revalidates the freshly created table and stamps or clears
		/// its version. Every property write is attempted, and the failed ones are collected into
		/// one detail message.
		/// </summary>
		private void StepSetTableProperties(SetTablePropertiesProcessStep step, string databaseName, TableInfo tableInfo)
		{
			try
			{
				var failed = false;
				var failures = string.Empty;

				if (step.UpgradeStepCompleted != null)
				{
					if (tableInfo == null)
					{
						step.Status = Status.Failed;
						step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
						step.DetailMessage = "tableInfo is null";
						return;
					}

					var upgradeStepCompleted = step.UpgradeStepCompleted.Value.GetName();
					// After Drop the main table no longer exists, so Drop progress is recorded
					// only on the backup. ValidateTable combines both tables' values, so that
					// progress is still seen.
					if (step.UpgradeStepCompleted != TableUpgradeStep.Drop)
					{
						if (this.SetTableProperty(databaseName, tableInfo.TableSqlName, SqlTables.TablePropertyName.UpgradeStepCompleted, upgradeStepCompleted) != true)
						{
							failed = true;
							// Failures accumulate as [table:property] entries, for example
							// [T1:ProcessStepCompleted][T1_bak:BackupDateTime].
							failures += "[" + tableInfo.TableSqlName + ":" + SqlTables.TablePropertyName.UpgradeStepCompleted + "]";
						}
					}

					// Only transform tables have a backup, so non-transform upgrades never write
					// backup properties.
					if (tableInfo.Transform)
					{
						if (this.SetTableProperty(databaseName, tableInfo.BackupTableSqlName, SqlTables.TablePropertyName.UpgradeStepCompleted, upgradeStepCompleted) != true)
						{
							failed = true;
							failures += "[" + tableInfo.BackupTableSqlName + ":" + SqlTables.TablePropertyName.UpgradeStepCompleted + "]";
						}
						if (step.UpgradeStepCompleted == TableUpgradeStep.Backup)
						{
							// The timestamp is local time formatted as yyyy-MM-dd HH:mm:ss, which
							// is the same format GetTableDiagnosticInfo uses to show it.
							if (this.SetTableProperty(databaseName, tableInfo.BackupTableSqlName, SqlTables.BackupTablePropertyName.BackupDateTime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) != true)
							{
								failed = true;
								failures += "[" + tableInfo.BackupTableSqlName + ":" + SqlTables.BackupTablePropertyName.BackupDateTime + "]";
							}
							if (this.SetTableProperty(databaseName, tableInfo.BackupTableSqlName, SqlTables.BackupTablePropertyName.BackupOfTableSqlName, tableInfo.TableSqlName) != true)
							{
								failed = true;
								failures += "[" + tableInfo.BackupTableSqlName + ":" + SqlTables.BackupTablePropertyName.BackupOfTableSqlName + "]";
							}
							if (this.SetTableProperty(databaseName, tableInfo.BackupTableSqlName, SqlTables.BackupTablePropertyName.BackupOfVersion, tableInfo.BackupOfVersion.ToString(3, false)) != true)
							{
								failed = true;
								failures += "[" + tableInfo.BackupTableSqlName + ":" + SqlTables.BackupTablePropertyName.BackupOfVersion + "]";
							}
							if (this.SetTableProperty(databaseName, tableInfo.BackupTableSqlName, SqlTables.BackupTablePropertyName.BackupByVersion, CurrentProductVersion.ToString(3, false)) != true)
							{
								failed = true;
								failures += "[" + tableInfo.BackupTableSqlName + ":" + SqlTables.BackupTablePropertyName.BackupByVersion + "]";
							}
						}
						// After the new table is created, it records its backup's name, linking
						// the two for the transform that follows.
						if (step.UpgradeStepCompleted == TableUpgradeStep.Create)
						{
							if (this.SetTableProperty(databaseName, tableInfo.TableSqlName, SqlTables.TablePropertyName.BackupTableSqlName, tableInfo.BackupTableSqlName) != true)
							{
								failed = true;
								failures += "[" + tableInfo.TableSqlName + ":" + SqlTables.TablePropertyName.BackupTableSqlName + "]";
							}
						}
					}

					// Only a completed transform stamps the table with CurrentProductVersion, so
					// an upgrade that stops earlier leaves the version property untouched.
					if (step.UpgradeStepCompleted == TableUpgradeStep.Transform)
					{
						if (this.SetTableProperty(databaseName, tableInfo.TableSqlName, SqlTables.TablePropertyName.TableVersion, CurrentProductVersion.ToString(3, false)) != true)
						{
							failed = true;
							failures += "[" + tableInfo.TableSqlName + ":" + SqlTables.TablePropertyName.TableVersion + "]";
						}
					}
				}
				else
				{
					// This path follows a plain create or a non-transform recreate. It reads the
					// live checksum to decide whether the new table really matches the current
					// definition.
					var validateTableResponse = ValidateTable(databaseName, tableInfo.TableName);
					if (!validateTableResponse.Success)
					{
						step.Status = Status.Failed;
						step.StatusMessage = string.Format("{0} (ValidateTable) {1}", step.TypeDescription, Status.Failed);
						if (validateTableResponse.Exception != null)
						{
							step.Exception = validateTableResponse.Exception;
						}
						else
						{
							step.DetailMessage = validateTableResponse.Message;
						}
						return;
					}

					// A matching table is stamped with the current version and marked as
					// Transform-complete, which ValidateTable requires before it reports Current.
					if (validateTableResponse.TableInfo.IsCurrentVersion)
					{
						if (this.SetTableProperty(databaseName, validateTableResponse.TableInfo.TableSqlName, SqlTables.TablePropertyName.TableVersion, CurrentProductVersion.ToString(3, false)) != true)
						{
							failed = true;
							failures += "[" + validateTableResponse.TableInfo.TableSqlName + ":" + SqlTables.TablePropertyName.TableVersion + "]";
						}
						if (this.SetTableProperty(databaseName, validateTableResponse.TableInfo.TableSqlName, SqlTables.TablePropertyName.UpgradeStepCompleted, TableUpgradeStep.Transform.GetName()) != true)
						{
							failed = true;
							failures += "[" + validateTableResponse.TableInfo.TableSqlName + ":" + SqlTables.TablePropertyName.UpgradeStepCompleted + "]";
						}
					}
					else
					{
						// A table that does not match has its version property removed rather than
						// left stale.
						if (this.RemoveTableProperty(databaseName, validateTableResponse.TableInfo.TableSqlName, SqlTables.TablePropertyName.TableVersion) != true)
						{
							failed = true;
							failures += "[" + validateTableResponse.TableInfo.TableSqlName + ":" + SqlTables.TablePropertyName.TableVersion + " (remove)]";
						}
					}
				}

				// One failed property fails the whole step, and the detail lists every property
				// that failed.
				step.Status = failed ? Status.Failed : Status.OK;
				step.StatusMessage = failed ? string.Format("{0} {1}", step.TypeDescription, Status.Failed) : string.Format("{0}", Status.OK);
				step.DetailMessage = failed ? "These properties failed: " + failures : string.Empty;
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		/// <summary>
		/// Runs one hop of the transform chain. It creates the temp destination when needed, runs
		/// the version-to-version script, and always drops a temp source afterwards.
		/// </summary>
		private void StepTransformTable(TransformTableProcessStep step, string databaseName)
		{
			try
			{
				// The inner try/finally makes the temp-source cleanup run on success, on failure
				// and on exception. The outer catch records any exception, including one raised by
				// the cleanup itself.
				try
				{
					string createTempTableScript;
					if (step.DestinationIsTemp)
					{
						createTempTableScript = Sql.Tables.GetString(step.CreateTempTableScriptName);
						if (createTempTableScript != null)
						{
							using (var command = this.dataAccess.CreateSqlCommand(createTempTableScript, databaseName))
							{
								command.ExecuteNonQuery();
							}
						}
						else
						{
							step.Status = Status.Failed;
							step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
							step.DetailMessage = "Create temp table script not found: " + step.CreateTempTableScriptName;
							// Returning here still runs the finally block, so the temp source is
							// dropped even though this hop never ran.
							return;
						}
					}

					var transformTableScript = Sql.Tables.GetString(step.TransformTableScriptName);

					if (transformTableScript != null)
					{
						// Every occurrence of SourceSearchName and DestinationSearchName in the
						// script text is replaced with the step's replacement names, so one script
						// text can be pointed at whichever source and destination the step was
						// built with.
						transformTableScript = transformTableScript.Replace(step.SourceSearchName, step.SourceReplaceName).Replace(step.DestinationSearchName, step.DestinationReplaceName);
					}

					// A null or blank script is reported as not found; a null script is never
					// passed to Replace above.
					if (!string.IsNullOrWhiteSpace(transformTableScript))
					{
						using (var command = this.dataAccess.CreateSqlCommand(transformTableScript, databaseName))
						{
							command.CommandTimeout = 0; // 0 - wait indefinitely for enormous tables
							command.AddInt("@Result");
							command.AddString("@ResultMessage", 128);
							command.AddInt("@TransformCount");
							command.ExecuteNonQuery();

							const int transformExTransformed = 0;
							const int transformExCreated = 1;
							const int transformExSkipped = 2;

							// A missing @Result becomes -1 and is reported as an invalid result
							// value.
							var result = command.GetInt("@Result") ?? -1;
							var resultMessage = command.GetString("@ResultMessage");
							var transformCount = command.GetInt("@TransformCount") ?? -1;

							switch (result)
							{
								case transformExTransformed:
								case transformExCreated:
									step.Status = Status.OK;
									// The count is formatted with group separators, so 1234567
									// prints as 1,234,567 under a culture that uses commas.
									step.StatusMessage = string.Format("{0} ({1:#,0} records)", Status.OK, transformCount);
									step.DetailMessage = resultMessage ?? string.Empty;
									break;

								// As with alter scripts, a skipped transform fails the step and
								// stops the upgrade.
								case transformExSkipped:
									step.Status = Status.Failed;
									step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
									step.DetailMessage = resultMessage ?? "Unknown Error";
									break;

								default:
									step.Status = Status.Failed;
									step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
									step.DetailMessage = string.Format("Invalid transform result value: {0}", result);
									break;
							}
						}
					}
					else
					{
						step.Status = Status.Failed;
						step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
						step.DetailMessage = "Transform table script not found: " + step.TransformTableScriptName;
					}
				}
				finally
				{
					// The existence check in tempdb means the drop is skipped when no such table
					// is present.
					if (step.SourceIsTemp)
					{
						using (
							var command = this.dataAccess.CreateSqlCommand(
							                                               "if object_id('[tempdb].." + step.SourceReplaceName + "', 'U') is not null drop table " + step.SourceReplaceName + ";",
							                                               databaseName))
						{
							command.ExecuteNonQuery();
						}
					}
				}
			}
			catch (Exception ex)
			{
				step.Status = Status.Failed;
				step.StatusMessage = string.Format("{0} {1}", step.TypeDescription, Status.Failed);
				step.Exception = ex;
			}
		}

		/// <summary>
		/// Reads the table's live state and decides its TableState, where an upgrade should start
		/// and from which version. Any exception, including the overflow check below, is returned
		/// as a failed response rather than thrown.
		/// </summary>
		public ValidateTableResponse ValidateTable(string databaseName, string tableName)
		{
			try
			{
				var st = this.Tables.FirstOrDefault(t => t.TableName == tableName);
				if (st == null)
				{
					return new ValidateTableResponse("Unable to find SqlTable object for table name " + tableName);
				}

				var tableExists = false;
				string checksum;
				string structure;
				string fullyQualifiedName;
				// These defaults stand in when the procedure returns nulls; dates default to
				// 1900-01-01 and versions to 0.0.0.
				var reportedVersion = new Version(0, 0, 0);
				var recordCount = 0;
				var backupTableExists = false;
				var backupTableSqlName = string.Empty;
				var backupDateTime = new DateTime(1900, 1, 1);
				var backupOfVersion = new Version(0, 0, 0);
				var backupRecordCount = 0;
				var multipleBackupsFound = false;
				var isCurrentVersion = false;
				var isPreviousVersion = false;
				var previousUpgradeFailed = false;
				Version previousVersion = null;
				Version verifiedVersion = null;
				var tableState = TableState.Unknown;
				var upgradeStartAtStep = TableUpgradeStep.Unknown;
				var transformStartAtVersion = new Version(0, 0, 0);
				var upgradeStepCompleted = TableUpgradeStep.Unknown;
				var backupUpgradeStepCompleted = TableUpgradeStep.Unknown;

				using (var command = this.dataAccess.CreateSqlCommand(Process.GetTableInfo, databaseName))
				{
					command.AddString("@TableSqlName", 128, st.TableSqlName);
					command.AddString("@CurrentProductVersion", 20, CurrentProductVersion.ToString(3, false));
					command.AddBoolean("@TableExists");
					command.AddString("@TableChecksum", 128);
					command.AddString("@TableStructure", -1);
					command.AddString("@FullyQualifiedName", 128);
					command.AddString("@ReportedVersion", 128);
					command.AddString("@UpgradeStepCompleted", 128);
					command.AddInt("@RecordCount");
					command.AddBoolean("@BackupTableExists");
					command.AddString("@BackupTableSqlName", 128);
					command.AddDateTime("@BackupDateTime");
					command.AddString("@BackupUpgradeStepCompleted", 128);
					command.AddString("@BackupOfVersion", 128);
					command.AddInt("@BackupRecordCount");
					command.AddBoolean("@MultipleBackupsFound");
					command.ExecuteNonQuery();
					tableExists = command.GetBoolean("@TableExists") ?? false;
					checksum = command.GetString("@TableChecksum") ?? string.Empty;
					structure = command.GetString("@TableStructure") ?? string.Empty;
					fullyQualifiedName = command.GetString("@FullyQualifiedName") ?? string.Empty;
					// Version strings are parsed with ToVersion(3), and the two progress strings
					// are matched against enum display names, falling back to Unknown.
					reportedVersion = command.GetString("@ReportedVersion").ToVersion(3);
					upgradeStepCompleted = command.GetString("@UpgradeStepCompleted").ToEnumByDisplayNameOrDefault(TableUpgradeStep.Unknown);
					recordCount = command.GetInt("@RecordCount") ?? 0;
					backupTableExists = command.GetBoolean("@BackupTableExists") ?? false;
					backupTableSqlName = command.GetString("@BackupTableSqlName") ?? string.Empty;
					backupDateTime = command.GetDateTime("@BackupDateTime") ?? new DateTime(1900, 1, 1);
					backupUpgradeStepCompleted = command.GetString("@BackupUpgradeStepCompleted").ToEnumByDisplayNameOrDefault(TableUpgradeStep.Unknown);
					backupOfVersion = command.GetString("@BackupOfVersion").ToVersion(3);
					backupRecordCount = command.GetInt("@BackupRecordCount") ?? 0;
					multipleBackupsFound = command.GetBoolean("@MultipleBackupsFound") ?? false;

					// The table and its backup each record progress, and the larger underlying
					// enum value wins. This lets progress recorded only on the backup, such as
					// after Drop, still be seen while the main table is gone.
					upgradeStepCompleted = (TableUpgradeStep)Math.Max((short)upgradeStepCompleted, (short)backupUpgradeStepCompleted);
				}

				// The procedure returns this text in place of a checksum; it is turned into an
				// exception, so the response fails instead of treating the text as an unknown
				// checksum.
				if (checksum == "TABLE STRUCTURE OVERFLOW")
				{
					throw new Exception("When calculating checksum, a table structure overflow occurred");
				}

				if (tableExists)
				{
					// if checksums match then ok
					if (checksum == st.CurrentChecksum)
					{
						// previousVersion is the definition's own version, while verifiedVersion
						// is CurrentProductVersion, so a current table verifies as the product
						// version.
						previousVersion = st.CurrentVersion;
						verifiedVersion = SqlTables.CurrentProductVersion;
						isCurrentVersion = true;
					}
					else
					{
						// When several previous versions share a checksum, the first in list order
						// wins. An unmatched checksum leaves both versions null and
						// isPreviousVersion false.
						var foundVersion = st.PreviousVersions.FirstOrDefault(p => checksum == p.Checksum)?.Version;
						previousVersion = foundVersion;
						verifiedVersion = foundVersion;
						isPreviousVersion = verifiedVersion != null;
					}
				}

				// Non-transform tables that exist but are not current are always dropped and
				// recreated, even when the checksum matches no known version.
				if (tableExists && (!isCurrentVersion) && (!st.Transform))
				{
					tableState = TableState.Upgrade;
					upgradeStartAtStep = TableUpgradeStep.Drop;
				}
				else if (tableExists && isCurrentVersion && upgradeStepCompleted == TableUpgradeStep.Transform)
				{
					// Current needs both a matching checksum and recorded Transform progress. A
					// matching table without that progress falls through to a later branch.
					tableState = TableState.Current;
				}
				else if (tableExists && isPreviousVersion && (!backupTableExists) && (!multipleBackupsFound))
				{
					// First upgrade of a recognised older table: no backup exists yet, so the plan
					// starts by backing it up, and the transform chain starts at its verified
					// version.
					tableState = TableState.Upgrade;
					upgradeStartAtStep = TableUpgradeStep.Backup;
					transformStartAtVersion = verifiedVersion;
					backupOfVersion = verifiedVersion;
				}
				else if (((!tableExists) && (!backupTableExists) && (!multipleBackupsFound)) ||
				         (((!tableExists) && backupTableExists) && upgradeStepCompleted == TableUpgradeStep.Transform))
				{
					// Missing entirely, or missing with a backup left over from a finished
					// upgrade: both are treated as needing a fresh create.
					tableState = TableState.NoTable;
				}
				else if (backupTableExists && upgradeStepCompleted != TableUpgradeStep.Transform)
				{
					// check to see if backup table can be upgraded -- may have failed first
					switch (upgradeStepCompleted)
					{
						// A backup whose recorded progress stopped before Transform means an
						// earlier upgrade did not finish.
						case TableUpgradeStep.Drop:
						case TableUpgradeStep.Create:
						case TableUpgradeStep.Backup:
							previousUpgradeFailed = true;
							// The resume is allowed only if the backup's version is a known
							// previous version. SingleOrDefault throws when two previous versions
							// share that version, and the catch turns that into a failed response.
							if (st.PreviousVersions.SingleOrDefault(p => p.Version == backupOfVersion) != null)
							{
								// If the table still exists the run resumes at Drop, otherwise at
								// Create. Either way the backup is not taken again.
								if (tableExists)
								{
									upgradeStartAtStep = TableUpgradeStep.Drop;
								}
								else
								{
									upgradeStartAtStep = TableUpgradeStep.Create;
								}
								tableState = TableState.Upgrade;
								transformStartAtVersion = backupOfVersion;
							}
							else
							{
								// An unrecognised backup version cannot be transformed, so the
								// state is Unknown and the upgrade is refused.
								tableState = TableState.Unknown;
							}
							break;

						default:
							tableState = TableState.Unknown;
							break;
					}
				}
				else
				{
					// Covers the remaining combinations, such as an unrecognised checksum on a
					// transform table or several backups found.
					tableState = TableState.Unknown;
				}

				// Only the fresh-backup case from the Backup branch reaches here. A free backup
				// name is then chosen before any backup is taken.
				if (tableState == TableState.Upgrade && st.Transform && (!backupTableExists) && (!multipleBackupsFound))
				{
					backupTableSqlName = string.Empty;
					var backupDepth = 0;
					while (string.IsNullOrWhiteSpace(backupTableSqlName))
					{
						// object_id with 'U' looks only for user tables, so an object of another
						// type with the candidate name does not block it.
						using (var command = this.dataAccess.CreateSqlCommand("set @Exists = case when object_id(@BackupTableSqlName, 'U') is null then 0 else 1 end;", databaseName))
						{
							// Each candidate name is built from the backup version, the table's
							// SQL name and a depth counter. Depths 0 to 10 are tried, 11 names in
							// all, before giving up.
							var tryBackupTableSqlName = backupOfVersion.ToTableVersionString(st.TableSqlName, backupDepth);
							command.AddString("@BackupTableSqlName", 128, tryBackupTableSqlName);
							command.AddBoolean("@Exists");
							command.ExecuteNonQuery();
							if (command.GetBoolean("@Exists") == false)
							{
								// unique name found
								backupTableSqlName = tryBackupTableSqlName;
								break;
							}
							// The check comes after the existence test, so depth 10 is still tried
							// before the exception is thrown.
							if (backupDepth == 10)
							{
								throw new Exception("Unable to find a unique backup table sql name");
							}
						}
						backupDepth++;
					}
				}

				// Versions left null fall back to 0.0.0, so TableInfo never carries a null
				// previous or verified version.
				var tableInfo = new TableInfo(st.AlterTableScripts, backupDateTime, backupTableExists, backupOfVersion, backupRecordCount, backupTableSqlName, checksum, databaseName, tableExists, fullyQualifiedName, isCurrentVersion, st.IsDevDefinition, isPreviousVersion, previousUpgradeFailed, st.PreviousVersions, recordCount, reportedVersion, st.TableName, st.TableSqlName, tableState, structure, previousVersion ?? new Version(0, 0, 0), st.Transform, transformStartAtVersion, upgradeStartAtStep, upgradeStepCompleted, verifiedVersion ?? new Version(0, 0, 0));

				return new ValidateTableResponse(tableInfo);
			}
			catch (Exception ex)
			{
				return new ValidateTableResponse(ex.Message, ex);
			}
		}

		/// <summary>
		/// Writes the fixed product version and the given web suite version for one company to the
		/// system database.
		/// </summary>
		public void UpdateDatabaseVersion(short companyId, Version webSuiteVersion)
		{
			// Parsed from its own literal rather than read from CurrentProductVersion, so changing
			// one literal does not change the other.
			var version = Version.Parse("16.1.1");

			using (var command = this.dataAccess.CreateSqlCommand(Process.UpdateDatabaseVersion, UseDatabase.System))
			{
				// A companyId of zero is sent as -32767; any other value is sent unchanged.
				command.AddInt("@CompanyID", companyId == 0 ? -32767 : companyId);
				command.AddInt("@VersionMajor", version.Major);
				command.AddInt("@VersionMinor", version.Minor);
				command.AddInt("@VersionBuild", version.Build);
				// Only major, minor and build are sent. A two-part Version passes -1 as its build.
				command.AddInt("@WebVersionMajor", webSuiteVersion.Major);
				command.AddInt("@WebVersionMinor", webSuiteVersion.Minor);
				command.AddInt("@WebVersionBuild", webSuiteVersion.Build);
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Checks every script referenced by the definitions. It throws one exception listing each
		/// missing script and each disallowed bracketed name found by ValidateScript.
		/// </summary>
		private void ValidateResources()
		{
			var text = new StringBuilder();
			// The text starts with a line break, so the exception message begins on its own line.
			text.AppendLine();
			foreach (var st in this.Tables)
			{
				foreach (var item in st.AlterTableScripts)
				{
					var source = Sql.Tables.GetString(item.ScriptName);
					if (source != null)
					{
						text.Append(this.ValidateScript(item.ScriptName, source));
					}
					else
					{
						text.AppendLine("Script source missing: " + item.ScriptName);
					}
				}
				if (st.Transform)
				{
					foreach (var pv in st.PreviousVersions)
					{
						if (!string.IsNullOrWhiteSpace(pv.CreateTempTableScriptName))
						{
							var source = Sql.Tables.GetString(pv.CreateTempTableScriptName);
							if (source != null)
							{
								text.Append(this.ValidateScript(pv.CreateTempTableScriptName, source));
							}
							else
							{
								text.AppendLine("Script source missing: " + pv.CreateTempTableScriptName);
							}
						}
						if (!string.IsNullOrWhiteSpace(pv.TransformTableScriptName))
						{
							var source = Sql.Tables.GetString(pv.TransformTableScriptName);
							if (source != null)
							{
								text.Append(this.ValidateScript(pv.TransformTableScriptName, source));
							}
							else
							{
								text.AppendLine("Script source missing: " + pv.TransformTableScriptName);
							}
						}
					}
				}
			}
			// Where Environment.NewLine is two characters, a length above 2 means at least one
			// problem was appended after the leading line break.
			if (text.Length > 2)
			{
				throw new Exception(text.ToString());
			}
		}

		/// <summary>
		/// Returns one line per disallowed match, giving the matched text, the line number counted
		/// from 1 and the script name. Returns an empty string when nothing matches.
		/// </summary>
		private string ValidateScript(string scriptName, string scriptSource)
		{
			const string pattern = @"(?![\w]*[\[](DYNAMICS|DYNGRP)[\]][\w]*)[\w]*[\[]DYN[\w]*[\]][\w]*"; // accept dynamics.dynsa (DYNAMICS), dyngrp.sy02004 (DYNGRP) and <anything>.dyn123 otherwise fail

			var text = new StringBuilder();

			// No RegexOptions are given, so matching is case-sensitive. A line "from [DYNX].dbo.t"
			// reports [DYNX], while "[dynx]" is not reported.
			var regex = new Regex(pattern);
			using (var reader = new StringReader(scriptSource))
			{
				var lineNumber = 0;
				string line;
				// Lines are trimmed before matching, so match offsets refer to the trimmed text. A
				// null from ReadLine ends the loop.
				while ((line = reader.ReadLine()?.Trim()) != null)
				{
					lineNumber++;
					// Every match on a line is reported, so a line with two disallowed names
					// produces two entries.
					foreach (Match match in regex.Matches(line))
					{
						text.AppendLine(string.Format("{0} found on line {1} of script source {2}",
						                              line.Substring(match.Index, match.Length),
						                              lineNumber,
						                              scriptName));
					}
				}
			}
			return text.ToString();
		}
	}
}
