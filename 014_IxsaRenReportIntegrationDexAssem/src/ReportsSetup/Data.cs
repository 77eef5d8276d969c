/*
 * Runs the report-setup SQL scripts held by Sql and turns their results into values the setup
 * window can use. AddUser, KillSessions and RemoveInfo run on a DataAccess the caller owns and
 * report the script's @ReturnCode. GetInfo opens its own connection to the system database and
 * streams one ReportsSetupWindow.Database per row. InfoDataReader maps the GetInfo result columns
 * by name to typed properties and resolves their positions only once per process.
 */
using System.Collections.Generic;
using IxsaRen.ReportIntegration.DexAssembly.Extensions;

namespace IxsaRen.ReportIntegration.DexAssembly.ReportsSetup
{
    internal static class Data
    {
        public static int AddUser(DataAccess dataAccess, string loginNamePrefix, string databaseName)
        {
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.AddUser))
            {
                sqlCommand.AddString("@LoginNamePrefix", 30, loginNamePrefix);
                sqlCommand.AddString("@DatabaseName", 20, databaseName);
                sqlCommand.AddInt("@ReturnCode");

                sqlCommand.ExecuteNonQuery();

                return sqlCommand.GetInt("@ReturnCode") ?? -1;
            }
        }

        /// <summary>
        /// This is an iterator, so the connection, command and reader open only when enumeration
        /// starts and are disposed when it finishes or the enumerator is disposed; enumerating the
        /// result twice runs the query twice.
        /// </summary>
        public static IEnumerable<ReportsSetupWindow.Database> GetInfo(string loginNamePrefix)
        {
            using (var dataAccess = new DataAccess(UseDatabase.System))
            {
                using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.GetInfo))
                {
                    sqlCommand.AddString("@LoginNamePrefix", 30, loginNamePrefix);

                    using (var dataReader = (InfoDataReader) DataReader.Create<InfoDataReader>(sqlCommand.ExecuteReader()))
                    {
                        while (dataReader.Read())
                        {
                            // System databases are never preselected, and any other database
                            // starts selected exactly when it is already assigned; for example
                            // IsSystemDatabase false with IsAssignedToDatabase true gives
                            // IsSelected true.
                            yield return new ReportsSetupWindow.Database
                            {
                                CompanyName = dataReader.CompanyName,
                                DatabaseName = dataReader.DatabaseName,
                                IsAssignedToDatabase = dataReader.IsAssignedToDatabase,
                                IsProductInstalled = dataReader.IsProductInstalled,
                                IsSelected = dataReader.IsSystemDatabase ? false : dataReader.IsAssignedToDatabase,
                                IsSystemDatabase = dataReader.IsSystemDatabase,
                                IsTestCompany = dataReader.IsTestCompany
                            };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same return-code pattern as AddUser, with only the login prefix as input.
        /// </summary>
        public static int KillSessions(DataAccess dataAccess, string loginNamePrefix)
        {
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.KillSessions))
            {
                sqlCommand.AddString("@LoginNamePrefix", 30, loginNamePrefix);
                sqlCommand.AddInt("@ReturnCode");

                sqlCommand.ExecuteNonQuery();

                return sqlCommand.GetInt("@ReturnCode") ?? -1;
            }
        }

        public static int RemoveInfo(DataAccess dataAccess, string loginNamePrefix)
        {
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.RemoveInfo))
            {
                sqlCommand.AddString("@LoginNamePrefix", 30, loginNamePrefix);
                sqlCommand.AddBoolean("@DropLogins", true);
                sqlCommand.AddInt("@ReturnCode");

                sqlCommand.ExecuteNonQuery();

                return sqlCommand.GetInt("@ReturnCode") ?? -1;
            }
        }

        private class InfoDataReader : DataReader
        {
            /// <summary>
            /// The ordinals are static and are filled by the first reader only, so every later
            /// GetInfo result set must keep the same column names at the same positions.
            /// </summary>
            private static bool initialized;
            private static int companyNameOrdinal;
            private static int databaseNameOrdinal;
            private static int isAssignedToDatabaseOrdinal;
            private static int isProductInstalledOrdinal;
            private static int isSystemDatabaseOrdinal;
            private static int isTestCompanyOrdinal;

            /// <summary>
            /// Each property reads the current row by cached ordinal; a database NULL does not cast
            /// to string or bool?, so it surfaces as ArgumentNullException naming the property.
            /// </summary>
            public string CompanyName => SqlDataReader[companyNameOrdinal] as string ?? throw new System.ArgumentNullException(nameof(CompanyName));
            public string DatabaseName => SqlDataReader[databaseNameOrdinal] as string ?? throw new System.ArgumentNullException(nameof(DatabaseName));
            public bool IsAssignedToDatabase => SqlDataReader[isAssignedToDatabaseOrdinal] as bool? ?? throw new System.ArgumentNullException(nameof(IsAssignedToDatabase));
            public bool IsProductInstalled => SqlDataReader[isProductInstalledOrdinal] as bool? ?? throw new System.ArgumentNullException(nameof(IsProductInstalled));
            public bool IsSystemDatabase => SqlDataReader[isSystemDatabaseOrdinal] as bool? ?? throw new System.ArgumentNullException(nameof(IsSystemDatabase));
            public bool IsTestCompany => SqlDataReader[isTestCompanyOrdinal] as bool? ?? throw new System.ArgumentNullException(nameof(IsTestCompany));

            protected override void Initialize()
            {
                if (!initialized)
                {
                    companyNameOrdinal = SqlDataReader.GetOrdinal("CompanyName");
                    databaseNameOrdinal = SqlDataReader.GetOrdinal("DatabaseName");
                    isAssignedToDatabaseOrdinal = SqlDataReader.GetOrdinal("IsAssignedToDatabase");
                    isProductInstalledOrdinal = SqlDataReader.GetOrdinal("IsProductInstalled");
                    isSystemDatabaseOrdinal = SqlDataReader.GetOrdinal("IsSystemDatabase");
                    isTestCompanyOrdinal = SqlDataReader.GetOrdinal("IsTestCompany");
                    initialized = true;
                }
            }
        }
    }
}
