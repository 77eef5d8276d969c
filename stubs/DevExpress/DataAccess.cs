// Stand-in for DevExpress DataAccess (SQL data sources, connection parameters, data source wizard model),
// written from the calls in 002 and 015. Connections open through System.Data.SqlClient.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Model;

namespace DevExpress.DataAccess {
    public class ValidateCustomSqlQueryEventArgs : EventArgs {
        public ValidateCustomSqlQueryEventArgs(CustomSqlQuery customSqlQuery, bool valid) {
            CustomSqlQuery = customSqlQuery;
            Valid = valid;
        }
        public CustomSqlQuery CustomSqlQuery { get; private set; }
        public bool Valid { get; set; }
        public string ExceptionMessage { get; set; }
    }
    public partial interface IDataComponent : System.ComponentModel.IComponent {
        string Name { get; set; }
        string DataMember { get; }
    }
    public delegate void ValidateCustomSqlQueryEventHandler(object sender, ValidateCustomSqlQueryEventArgs e);
}

namespace DevExpress.DataAccess.ConnectionParameters {
    public abstract class DataConnectionParametersBase { }
    public enum MsSqlAuthorizationType { Windows, SqlServer }
    public class MsSqlConnectionParameters : DataConnectionParametersBase {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public MsSqlAuthorizationType AuthorizationType { get; set; }
        internal string ToConnectionString() {
            var b = new SqlConnectionStringBuilder { DataSource = ServerName ?? string.Empty, InitialCatalog = DatabaseName ?? string.Empty };
            if(AuthorizationType == MsSqlAuthorizationType.Windows)
                b.IntegratedSecurity = true;
            else {
                b.UserID = UserName ?? string.Empty;
                b.Password = Password ?? string.Empty;
            }
            return b.ConnectionString;
        }
    }
}

namespace DevExpress.DataAccess.Sql {
    public abstract partial class SqlQuery {
        public string Name { get; set; }
    }
    public class CustomSqlQuery : SqlQuery {
        public CustomSqlQuery() { }
        public CustomSqlQuery(string name, string sql) { Name = name; Sql = sql; }
        public string Sql { get; set; }
    }
    public partial class SqlQueryCollection : Collection<SqlQuery> { }
    public class ConfigureDataConnectionEventArgs : EventArgs {
        public ConfigureDataConnectionEventArgs(string connectionName, DataConnectionParametersBase connectionParameters) {
            ConnectionName = connectionName;
            ConnectionParameters = connectionParameters;
        }
        public string ConnectionName { get; private set; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
    }
    public delegate void ConfigureDataConnectionEventHandler(object sender, ConfigureDataConnectionEventArgs e);

    public class SqlDataConnection : IDataConnection {
        SqlConnection connection;
        public SqlDataConnection() { }
        public SqlDataConnection(string name, DataConnectionParametersBase connectionParameters) {
            Name = name;
            ConnectionParameters = connectionParameters;
        }
        public string Name { get; set; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
        public bool IsConnected { get { return connection != null && connection.State == System.Data.ConnectionState.Open; } }
        internal Func<ConfigureDataConnectionEventArgs, DataConnectionParametersBase> Configure;
        public string CreateConnectionString(bool blackoutCredentials) {
            // Only SQL Server parameters give a connection string in this stub, and any other kind
            // gives an empty string. DevExpress builds connection strings for its other providers'
            // parameters too.
            var ms = ConnectionParameters as MsSqlConnectionParameters;
            if(ms == null)
                return string.Empty;
            var b = new SqlConnectionStringBuilder(ms.ToConnectionString());
            if(blackoutCredentials && !b.IntegratedSecurity)
                b.Password = "***";
            return b.ConnectionString;
        }
        public void Open() {
            if(IsConnected)
                return;
            if(Configure != null)
                ConnectionParameters = Configure(new ConfigureDataConnectionEventArgs(Name, ConnectionParameters));
            // This stub can open a connection only from SQL Server parameters and throws for any
            // other kind. DevExpress also connects with the parameters of its other providers,
            // such as Access, MySQL or Oracle.
            var ms = ConnectionParameters as MsSqlConnectionParameters;
            if(ms == null)
                throw new InvalidOperationException("The connection has no SQL Server parameters.");
            connection = new SqlConnection(ms.ToConnectionString());
            connection.Open();
        }
        public void Close() {
            if(connection != null)
                connection.Dispose();
            connection = null;
        }
    }

    public partial class Table {
        public Table(string name) { Name = name; }
        public string Name { get; private set; }
    }
    public partial class SelectQuery : SqlQuery {
        public List<Table> Tables { get; } = new List<Table>();
    }
    public class TableQuery : SqlQuery {
        public List<Table> Tables { get; } = new List<Table>();
    }
    // Reads the database's tables and their columns over a connection.
    public interface IDBSchemaProviderEx {
        DevExpress.Xpo.DB.DBTable[] GetTables(SqlDataConnection connection, params string[] tableList);
    }
    public partial class SqlDataSource : DevExpress.DataAccess.DataComponentBase, DevExpress.DataAccess.IDataComponent {
        // The member a report binds to: the first query.
        public string DataMember { get { return queries.Count > 0 ? queries[0].Name : null; } }
        public static bool AllowCustomSqlQueries { get; set; }
        readonly SqlQueryCollection queries = new SqlQueryCollection();
        readonly SqlDataConnection connection = new SqlDataConnection();
        public SqlDataSource() {
            connection.Configure = e => {
                ConfigureDataConnection?.Invoke(this, e);
                return e.ConnectionParameters;
            };
        }
        public SqlDataSource(DataConnectionParametersBase connectionParameters) : this() { ConnectionParameters = connectionParameters; }
        public SqlDataSource(string connectionName, DataConnectionParametersBase connectionParameters) : this(connectionParameters) { ConnectionName = connectionName; }
        public string Name { get; set; }
        public string ConnectionName { get { return connection.Name; } set { connection.Name = value; } }
        public DataConnectionParametersBase ConnectionParameters { get { return connection.ConnectionParameters; } set { connection.ConnectionParameters = value; } }
        public SqlDataConnection Connection { get { return connection; } }
        public SqlQueryCollection Queries { get { return queries; } }
        public event ValidateCustomSqlQueryEventHandler ValidateCustomSqlQuery;
        public event ConfigureDataConnectionEventHandler ConfigureDataConnection;
        /// <summary>
        /// This stub builds no result schema. It only checks each custom query against
        /// AllowCustomSqlQueries, a leading SELECT and the ValidateCustomSqlQuery handlers, and
        /// throws on the first one that is not valid. DevExpress rebuilds the schema by querying
        /// the database.
        /// </summary>
        public void RebuildResultSchema() {
            foreach(var q in queries) {
                var custom = q as CustomSqlQuery;
                if(custom == null)
                    continue;
                var isSelect = custom.Sql != null && custom.Sql.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase);
                var e = new ValidateCustomSqlQueryEventArgs(custom, AllowCustomSqlQueries && isSelect);
                ValidateCustomSqlQuery?.Invoke(this, e);
                if(!e.Valid)
                    throw new InvalidOperationException(e.ExceptionMessage ?? string.Format("The query '{0}' is not allowed.", custom.Name));
            }
        }
    }
}

namespace DevExpress.DataAccess.Wizard {
    [Flags]
    public enum SqlWizardOptions { None = 0, EnableCustomSql = 1, QueryBuilderLight = 2, DisableNewConnections = 4, AlwaysSaveCredentials = 8, QueryBuilderDiagramView = 16, DisableSqlEditorInQueryBuilder = 32, HideCustomQueryInputTable = 128, EditLayout = 256 }
}

namespace DevExpress.DataAccess.Wizard.Model {
    public interface IDataConnection {
        string Name { get; set; }
        string CreateConnectionString(bool blackoutCredentials);
    }
    public partial interface IDataSourceModel {
        IDataConnection DataConnection { get; set; }
        object RealDataSource { get; set; }
    }
    public interface IDataComponentModelWithConnection : IDataSourceModel {
        bool ShouldSaveConnection { get; set; }
        bool SaveCredentials { get; set; }
    }
    public interface IEFDataSourceModel : IDataSourceModel {
        string DataMember { get; set; }
    }
    public class CheckItem<T> {
        public CheckItem(T item, bool isChecked) { Item = item; IsChecked = isChecked; }
        public T Item { get; private set; }
        public bool IsChecked { get; set; }
        public static explicit operator T(CheckItem<T> item) { return item.Item; }
    }
    public class DataSourceType {
        public static readonly DataSourceType Sql = new DataSourceType("Sql"), Excel = new DataSourceType("Excel"), EntityFramework = new DataSourceType("EntityFramework"),
            Object = new DataSourceType("Object"), Json = new DataSourceType("Json"), XPObject = new DataSourceType("XPObject"), Federation = new DataSourceType("Federation");
        public DataSourceType(string name) { Name = name; }
        public string Name { get; private set; }
        public override string ToString() { return Name; }
    }
    public partial class DataSourceModel : IEFDataSourceModel, IDataComponentModelWithConnection {
        public bool ShouldSaveConnection { get; set; }
        public bool SaveCredentials { get; set; }
        public IDataConnection DataConnection { get; set; }
        public object RealDataSource { get; set; }
        public string DataMember { get; set; }
        public List<CheckItem<SqlQuery>> Queries { get; } = new List<CheckItem<SqlQuery>>();
    }
}

namespace DevExpress.DataAccess.Wizard {
    using DevExpress.DataAccess;
    using DevExpress.DataAccess.Wizard.Services;
    public class DataComponentCreator {
        // A new connection the user chose to keep is saved under its name, with credentials when allowed.
        public static void SaveConnectionIfShould(IDataComponentModelWithConnection model, IConnectionStorageService storage) {
            if(model == null || storage == null || !model.ShouldSaveConnection || !storage.CanSaveConnection || model.DataConnection == null)
                return;
            storage.SaveConnection(model.DataConnection.Name, model.DataConnection, model.SaveCredentials);
        }
        public virtual IDataComponent CreateDataComponent(IDataSourceModel model) {
            // This stub can only create an SqlDataSource, and it returns null when the model holds
            // neither an SQL source nor an SQL connection. DevExpress also creates the other kinds
            // of source the wizard offers, such as Excel, Entity Framework, object and JSON
            // sources.
            var dataSource = model.RealDataSource as SqlDataSource;
            var connection = model.DataConnection as SqlDataConnection;
            if(dataSource == null && connection != null)
                dataSource = new SqlDataSource(connection.Name, connection.ConnectionParameters);
            var queries = model as DataSourceModel;
            if(dataSource != null && queries != null)
                foreach(var item in queries.Queries)
                    if(item.IsChecked && !dataSource.Queries.Contains(item.Item))
                        dataSource.Queries.Add(item.Item);
            return dataSource;
        }
    }
}

namespace DevExpress.DataAccess.Wizard.Services {
    using DevExpress.DataAccess.Wizard.Model;
    public class DataSourceTypes : List<DataSourceType> {
        public static DataSourceTypes All { get { return new DataSourceTypes { DataSourceType.Sql, DataSourceType.Excel, DataSourceType.EntityFramework, DataSourceType.Object, DataSourceType.Json, DataSourceType.Federation }; } }
    }

    public interface IConnectionStorageService {
        bool CanSaveConnection { get; }
        bool Contains(string connectionName);
        IEnumerable<SqlDataConnection> GetConnections();
        void SaveConnection(string connectionName, IDataConnection connection, bool saveCredentials);
    }
}

namespace DevExpress.DataAccess.Native.Sql {
    using DevExpress.Xpo.DB;
    public partial class DBSchema {
        public DBSchema(DBTable[] tables) { Tables = tables; }
        public DBTable[] Tables { get; private set; }
    }
}

namespace DevExpress.DataAccess.Wizard.Services {
    public partial interface IWaitFormActivator {
        void ShowWaitForm(bool fadeIn, bool fadeOut, bool useDelay);
        void CloseWaitForm();
    }
    public partial interface IExceptionHandler {
        void HandleException(Exception exception);
    }
}

namespace DevExpress.DataAccess.Wizard {
    using DevExpress.DataAccess.Native.Sql;
    using DevExpress.DataAccess.Sql;
    using DevExpress.DataAccess.Wizard.Services;
    // Loads data for the wizard's pages behind a wait form; a failure goes to the exception handler.
    public class UIDataLoader {
        readonly IWaitFormActivator waitFormActivator;
        readonly IExceptionHandler exceptionHandler;
        public UIDataLoader(IWaitFormActivator waitFormActivator, IExceptionHandler exceptionHandler) {
            this.waitFormActivator = waitFormActivator;
            this.exceptionHandler = exceptionHandler;
        }
        public DBSchema LoadSchema(IDBSchemaProviderEx schemaProvider, SqlDataConnection connection, string[] tableNames) {
            if(waitFormActivator != null)
                waitFormActivator.ShowWaitForm(false, false, true);
            try {
                return new DBSchema(schemaProvider.GetTables(connection, tableNames));
            } catch(Exception e) {
                if(exceptionHandler == null)
                    throw;
                exceptionHandler.HandleException(e);
                return null;
            } finally {
                if(waitFormActivator != null)
                    waitFormActivator.CloseWaitForm();
            }
        }
    }
}
