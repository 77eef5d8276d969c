/*
 * Opens a SQL Server connection to a named or company/system database for the Dexterity host and
 * hands out text commands bound to it. Most constructors chain to the main one, which gets its
 * connection through GetSqlConnection, an authenticated GPConnection handshake, retrying up to ten
 * times. It can also begin one transaction on that connection. A separate constructor opens a
 * plain SQL-login connection instead. CreateSqlCommand switches the shared connection's database
 * when needed, sets timeout and text, and enlists the transaction; Close and Dispose release the
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Microsoft.Dexterity;

using IxsaRen.ReportIntegration.DexAssembly.Extensions;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    public class DataAccess : IDisposable
    {
        /// <summary>
        /// Default database for CreateSqlCommand(string) and Reconnect; commands aimed at another
        /// database switch the same connection away from it.
        /// </summary>
        private readonly string currentDatabaseName;

        /// <summary>
        /// Feeds AsynchronousProcessing in the connection string built by GetSqlConnection; only
        /// the main constructor sets it.
        /// </summary>
        private readonly bool useAsync;
        private readonly bool tcpOnly;
        private bool isDisposed;

        public DataAccess(UseDatabase useDatabase) : this (useDatabase == UseDatabase.Company ? Dex.CompanyDatabaseName : Dex.SystemDatabaseName, DataAccessOptions.None, 30)
        {
        }

        public DataAccess(UseDatabase useDatabase, int sqlCommandTimeout) : this(useDatabase == UseDatabase.Company ? Dex.CompanyDatabaseName : Dex.SystemDatabaseName, DataAccessOptions.None, sqlCommandTimeout)
        {
        }

        public DataAccess(UseDatabase useDatabase, DataAccessOptions options) : this(useDatabase == UseDatabase.Company ? Dex.CompanyDatabaseName : Dex.SystemDatabaseName, options, 30)
        {
        }

        public DataAccess(UseDatabase useDatabase, DataAccessOptions options, int sqlCommandTimeout) : this(useDatabase == UseDatabase.Company ? Dex.CompanyDatabaseName : Dex.SystemDatabaseName, options, sqlCommandTimeout)
        {
        }

        public DataAccess(string databaseName) : this(databaseName, DataAccessOptions.None, 30)
        {
        }

        public DataAccess(string databaseName, int sqlCommandTimeout) : this(databaseName, DataAccessOptions.None, sqlCommandTimeout)
        {
        }

        /// <summary>
        /// The initializer is always overwritten, because both constructors with bodies assign the
        /// timeout and every other one chains to them.
        /// </summary>
        private readonly int sqlCommandTimeout = 30;

        /// <summary>
        /// Dex must be initialized and the name non-blank. Each attempt sleeps 100 ms before
        /// checking the count, so ten failures cost about one second of sleeping before the last
        /// exception is rethrown unchanged.
        /// </summary>
        public DataAccess(string databaseName, DataAccessOptions options, int sqlCommandTimeout)
        {
            if (!Dex.IsInitialized)
            {
                throw new InvalidOperationException("DataAccess has not been initialized");
            }
            if (string.IsNullOrWhiteSpace(databaseName))
            {
                throw new ArgumentNullException(nameof(databaseName));
            }

            currentDatabaseName = databaseName;
            useAsync = options.HasFlag(DataAccessOptions.UseAsync);
            this.sqlCommandTimeout = sqlCommandTimeout;

            var tries = 0;
            while (true)
            {
                try
                {
                    GetSqlConnection(databaseName);
                    break;
                }
                catch (Exception ex)
                {
                    tries++;
                    OnLogError($"DataAccess.ctor: Try #{tries}, Error: {ex}");
                    System.Threading.Thread.Sleep(100);

                    if (tries >= 10)
                    {
                        throw;
                    }
                }
            }

            // The transaction is begun only if the connection ended up open. Otherwise Transaction
            // stays null even when UseTransaction was requested, and commands run outside any
            // transaction.
            if (Connection.State == ConnectionState.Open)
            {
                if (options.HasFlag(DataAccessOptions.UseTransaction))
                {
                    Transaction = Connection.BeginTransaction();
                }
            }
        }

        public DataAccess(UseDatabase useDatabase, string sqlLoginId, string sqlPassword) : this(useDatabase, sqlLoginId, sqlPassword, 30)
        {
        }

        /// <summary>
        /// Unlike the main constructor, this path skips GPConnection. It connects directly to
        /// Dex.SqlServerInstanceName with the given SQL login, never begins a transaction and
        /// leaves useAsync false. Its open is retried with the same ten-try, 100 ms pattern.
        /// </summary>
        public DataAccess(UseDatabase useDatabase, string sqlLoginId, string sqlPassword, int sqlCommandTimeout)
        {
            if (!Dex.IsInitialized)
            {
                throw new InvalidOperationException("DataAcess has not been initialized");
            }

            currentDatabaseName = useDatabase == UseDatabase.Company ? Dex.CompanyDatabaseName : Dex.SystemDatabaseName;
            this.sqlCommandTimeout = sqlCommandTimeout;

            int tries = 0;
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = Dex.SqlServerInstanceName,
                InitialCatalog = currentDatabaseName,
                UserID = sqlLoginId,
                Password = sqlPassword
            };
            Connection = new SqlConnection(builder.ConnectionString);

            while (true)
            {
                try
                {
                    Connection.Open();
                    break;
                }
                catch (Exception ex)
                {
                    tries++;
                    OnLogError($"DataAccess.ctor: Try #{tries}, Error: {ex}");
                    System.Threading.Thread.Sleep(100);

                    if (tries >= 10)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Replaced on every GetSqlConnection attempt and set to null by Close.
        /// </summary>
        public SqlConnection Connection { get; private set; }

        /// <summary>
        /// Assigned only in the main constructor, so Reconnect never creates a new one.
        /// </summary>
        public SqlTransaction Transaction { get; }


        public static void LogError(string databaseName, string location, string errorMessage)
        {
            using (var dataAccess = new DataAccess(UseDatabase.System))
            {
                using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.LogError))
                {
                    sqlCommand.AddString("@DatabaseName", 30, databaseName);
                    sqlCommand.AddString("@UserID", 15, Dex.UserId);
                    sqlCommand.AddString("@Location", 80, location);
                    sqlCommand.AddText("@ErrorComment", errorMessage);
                    sqlCommand.AddShort("@ErrorNumber");
                    sqlCommand.AddBoolean("@Success");

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Safe to call repeatedly. After it runs, Connection is null and CreateSqlCommand would
        /// throw on Connection.Database, so no commands can be created afterwards.
        /// </summary>
        public void Close()
        {
            if (Connection != null)
            {
                if (Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }
                Connection = null;
            }
        }

        public SqlCommand CreateSqlCommand(string sqlStatement)
        {
            return CreateSqlCommand(sqlStatement, currentDatabaseName);
        }

        public SqlCommand CreateSqlCommand(string sqlStatement, UseDatabase useDatabase)
        {
            return CreateSqlCommand(sqlStatement, useDatabase == UseDatabase.Company ? Dex.CompanyDatabaseName : Dex.SystemDatabaseName);
        }

        /// <summary>
        /// The database switch persists on the shared connection. A later CreateSqlCommand(string)
        /// switches back to currentDatabaseName. The [DYNAMICS] token is replaced with the
        /// bracketed system database name, so "[DYNAMICS]..T" becomes "[SYS]..T" when that name is
        /// SYS.
        /// </summary>
        public SqlCommand CreateSqlCommand(string sqlStatement, string databaseName)
        {
            if (Connection.Database != databaseName)
            {
                Connection.ChangeDatabase(databaseName);
            }
            var sqlCommand = Connection.CreateCommand();
            sqlCommand.CommandTimeout = sqlCommandTimeout;
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = sqlStatement.Replace("[DYNAMICS]", "[" + Dex.SystemDatabaseName + "]");
            // The connection check keeps commands off a transaction that belongs to an earlier
            // connection, such as one replaced by Reconnect.
            if (Transaction != null && Transaction.Connection == Connection)
            {
                sqlCommand.Transaction = Transaction;
            }
            return sqlCommand;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Returns true on the first successful attempt. After the tenth failure the rethrown
        /// exception is caught by the outer handler and turned into false, so callers never see it.
        /// </summary>
        internal bool Reconnect()
        {
            int tries = 0;

            try
            {
                while (true)
                {
                    try
                    {
                        GetSqlConnection(currentDatabaseName);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        tries++;
                        OnLogError($"DataAccess.ctor: Try #{tries}, Error: {ex}");
                        System.Threading.Thread.Sleep(100);

                        if (tries >= 10)
                        {
                            throw;
                        }
                    }
                }
            }
            catch 
            {
                return false;
            }
        }


        /// <summary>
        /// The isDisposed flag makes repeated calls no-ops. When disposing is false only the flag
        /// is set and the connection is left alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    Connection?.Dispose();
                }

                isDisposed = true;
            }
        }


        /// <summary>
        /// The connection string carries only the catalog and async flag. Server and credentials
        /// come from Dex and are applied by gpConnection.Connect on the new SqlConnection. Startup
        /// and Init must each return 0, or the attempt fails.
        /// </summary>
        private void GetSqlConnection(string databaseName)
        {
            var builder = new SqlConnectionStringBuilder
            {
                InitialCatalog = databaseName,
                AsynchronousProcessing = useAsync
            };

            if (tcpOnly)
            {
                builder.NetworkLibrary = "dbmssocn";
            }

            Connection = new SqlConnection(builder.ConnectionString);

            var returnCode = GPConnection.Startup();

            if (returnCode != 0)
            {
                throw new Exception($"GPConnection.Startup() failed with code: {returnCode}");
            }

            var gpConnection = new GPConnection();

            returnCode = gpConnection.Init("IxsaRen", "<GP_CONNECTION_KEY>");

            if (returnCode != 0)
            {
                throw new Exception($"GPConnection.Init() failed with code: {returnCode}");
            }

            try
            {
                gpConnection.Connect(Connection, Dex.SqlDataSourceName, Dex.SqlLoginId, Dex.SqlPassword);
            }
            catch (Exception ex)
            {
                throw new Exception($"GPConnection.Connect() exception: {ex.Message}");
            }

            // Success is judged by the lowest bit alone: a ReturnCode of 3 passes (3 & 1 = 1),
            // while 2 fails.
            if ((gpConnection.ReturnCode & 1) != 1)
            {
                throw new Exception($"GPConnection.Connect() failed with code: {gpConnection.ReturnCode}");
            }
        }

        private void OnLogError(string errorMessage)
        {
        }
    }
}
