/*
 * Opens and manages one SQL Server connection for the web suite, signs users in on it and reads
 * the suite's settings. Each instance builds a service login from the configured connection string
 * setting and opens a connection to one database. When given a user context, it then loads that
 * user, checks the password and tags the session with the user ID. Callers build commands through
 * CreateSqlCommand on that connection and dispose the instance to close it. A password is checked
 * against a salted SHA-256 hash stored with the user, or, when none is stored, by a SQL login
 * attempt that stores a new hash when it succeeds. The nested AppSettings class reads web.config
 * values with defaults and range checks, and caches only the attachment type rule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Xml;
using IxsaRen.Common;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    internal partial class DataAccess : IDisposable
    {
        /// <summary>
        /// Filled by GetSystemSettings from the first row of its query; the alert flag stays false
        /// when no row comes back.
        /// </summary>
        internal class SystemSettings
        {
            public bool EmailAlertForRejectTrx { get; set; }
        }

        /// <summary>
        /// Start of the SQL login name that Connect builds; the system database name follows it, so
        /// system database "ABC" gives the login "ProjectCostWebSuite_ABC".
        /// </summary>
        internal const string ProjectCostLoginPrefix = "ProjectCostWebSuite_";

        /// <summary>
        /// Starts as an unopened connection, so the constructor's state check fails cleanly when
        /// Connect returns before replacing it; Dispose and Disconnect set it to null.
        /// </summary>
        private SqlConnection sqlConnection = new SqlConnection();
        /// <summary>
        /// Set only by the context constructor after the user row is found; it stays null on a
        /// service connection with no user.
        /// </summary>
        private LoginUser loginUserField = null;

        /// <summary>
        /// Service connection to the system database with no user attached; a missing
        /// SystemDatabase setting makes the next constructor throw ArgumentNullException.
        /// </summary>
        internal DataAccess() : this(AppSettings.SystemDatabase) { }

        internal DataAccess(string database)
        {
            // An empty or whitespace name is rejected before any connection attempt or log line.
            if (string.IsNullOrWhiteSpace(database))
            {
                throw new ArgumentNullException(nameof(database));
            }

            Log.Write(MethodBase.GetCurrentMethod(), $"SqlServer: {AppSettings.SqlServer}, Database: {database}");

            // Connect logs and swallows most failures, leaving the connection unopened, so this
            // check turns them all into one LoginFailedException; only SQL errors for restricted
            // or single-user mode escape Connect itself.
            Connect(database);
            if (sqlConnection?.State != ConnectionState.Open)
            {
                throw new LoginFailedException(LoginFailedReason.SqlConnectFailed, $"ConnectionState: {sqlConnection?.State}");
            }
        }

        /// <summary>
        /// Connects for a signed-in user: to the given database, else the context's company, else
        /// the system database; the user must exist and give the right password, if the context
        /// holds one (a Windows identity holds none).
        /// </summary>
        internal DataAccess(DataAccessContext context, string databaseOverride = null)
            : this(!string.IsNullOrWhiteSpace(databaseOverride) ? databaseOverride
                : !string.IsNullOrWhiteSpace(context?.Database) ? context.Database : AppSettings.SystemDatabase)
        {
            // Without a context the connection is the service's own, for no user.
            if (context == null)
            {
                return;
            }

            // Looks the user up on the connection just opened, which points at the override, the
            // context database or the system database as chosen above; no matching row gives null
            // and the sign-in fails below.
            LoginUser = GetLoginUser(context.LoginUserId);
            // A Web API context keeps no password: its user was signed in by token or Windows identity.
            if (LoginUser == null || (context.LoginPassword != null && !ValidatePassword(context.LoginPassword)))
            {
                throw new LoginFailedException(LoginFailedReason.InvalidCredentials, $"Login failed for {context.LoginUserId}");
            }

            // Runs only after the credentials pass, so the session is never tagged with a user
            // that failed the check.
            SetContextInfo(LoginUser.UserId);
        }

        /// <summary>
        /// False when the open failed and also once Dispose or Disconnect has set the connection to
        /// null.
        /// </summary>
        internal bool Connected => sqlConnection?.State == ConnectionState.Open;

        internal SqlConnection Connection => sqlConnection;

        internal LoginUser LoginUser
        {
            get { return loginUserField; }
            private set { loginUserField = value; }
        }

        /// <summary>
        /// Closes and releases the connection through Dispose(true); commands cannot be created on
        /// this instance afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Loads an RSA key kept as XML in the application's bin folder and returns it as a CSP
        /// blob, with the private parameters only when asked; every failure is logged and gives
        /// null instead of an exception.
        /// </summary>
        internal static byte[] GetSessionKey(bool includePrivateParameters)
        {
            // The application folder, as HttpRuntime knows it, maps ~/bin without a current request,
            // which a WCF call under Mono's host does not have.
            string fileName = Path.Combine(HttpRuntime.AppDomainAppPath, "bin", "SessionKey.xml");
            var sessionKey = new XmlDocument();
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // DTD processing is prohibited and no resolver is set, so the key file cannot
                    // make the parser fetch external resources.
                    sessionKey.Load(new XmlTextReader(fs) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });

                    using (var rsaProvider = new RSACryptoServiceProvider())
                    {
                        // A malformed or incomplete key makes FromXmlString throw, which lands in
                        // the final catch and returns null.
                        rsaProvider.FromXmlString(sessionKey.OuterXml);
                        return rsaProvider.ExportCspBlob(includePrivateParameters);
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), $"Directory not found: {fileName}", null, true);
            }
            catch (FileNotFoundException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), $"File {fileName} not found", null, true);
            }
            catch (SecurityException exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), $"Security exception opening file {fileName}", exception, null, true);
            }
            catch (PathTooLongException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), $"Pathname too long: {fileName}", null, true);
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Unexpected exception", exception, null, true);
            }

            // Reached only after one of the catches above has logged the failure.
            return null;
        }

        /// <summary>The project cost user that the Windows account is mapped to, or null.</summary>
        internal static System.Threading.Tasks.Task<string> GetLoginUserIdAsync(WindowsIdentity windowsIdentity)
        {
            // The lookup runs synchronously here; the returned task is already complete.
            return System.Threading.Tasks.Task.FromResult(ProjectCostService.GetProjectCostUserFromWindowsIdentity(windowsIdentity));
        }

        /// <summary>
        /// Returns Base64 of the 28-byte salt followed by SHA-256 of a fixed 40-byte prefix, the
        /// password in UTF-16 and the salt again; 28 + 32 = 60 bytes encode to 80 characters, which
        /// fits the 100-character parameter used when the hash is stored.
        /// </summary>
        internal static string HashPassword(string password, byte[] salt = null)
        {
            if (string.IsNullOrWhiteSpace(password))
            {
                throw new ArgumentNullException(nameof(password));
            }

            // Without a salt a fresh random one is drawn, so two users with the same password get
            // different strings; ValidatePassword instead passes the salt read back from the
            // stored value so the same password reproduces the same string.
            if (salt == null)
            {
                salt = new byte[28];
                using (var rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(salt);
                }
            }
            else
            {
                // The length is fixed because the stored value is later split at byte 28 to
                // recover the salt.
                if (salt.Length != 28)
                {
                    throw new ArgumentException("Invalid array length", nameof(salt));
                }
            }

            using (var sha256 = new SHA256CryptoServiceProvider())
            {
                byte[] passwordSalt =
                    {
                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                    };

                // The salt is placed unhashed in front of the digest, which is what lets the
                // stored string carry its own salt.
                return Convert.ToBase64String(salt.Concat(sha256.ComputeHash(passwordSalt.Concat(Encoding.Unicode.GetBytes(password)).Concat(salt).ToArray())).ToArray());
            }
        }

        /// <summary>
        /// Checks a candidate password against the stored requirements row; a rule whose minimum is
        /// zero, or mixed case when it is not required, counts every character as meeting it.
        /// </summary>
        internal bool CheckPasswordComplexity(string newPassword)
        {
            PasswordRequirements passwordRequirements = GetPasswordRequirements();

            int numeric = 0;
            int punctuation = 0;
            bool hasUpperCharacter = false;
            bool hasLowerCharacter = false;

            // The scan stops once every counter is satisfied; for example, with MinimumNumeric 1,
            // MinimumPunctuation 0 and mixed case required, "ab1C" sets lower at 'a', numeric at
            // '1' and upper at 'C', ending after the fourth character.
            for (int i = 0; i < newPassword.Length && (numeric < passwordRequirements.MinimumNumeric || punctuation < passwordRequirements.MinimumPunctuation || !hasUpperCharacter || !hasLowerCharacter); i++)
            {
                numeric += passwordRequirements.MinimumNumeric == 0 || char.IsDigit(newPassword, i) ? 1 : 0;
                punctuation += passwordRequirements.MinimumPunctuation == 0 || char.IsPunctuation(newPassword, i) ? 1 : 0;
                hasUpperCharacter |= !passwordRequirements.RequireMixedCase || char.IsUpper(newPassword, i);
                hasLowerCharacter |= !passwordRequirements.RequireMixedCase || char.IsLower(newPassword, i);
            }

            // Length is tested after the scan, so a short password fails here even when every
            // count was met.
            if (newPassword.Length < passwordRequirements.MinimumLength)
            {
                return false;
            }

            if (numeric < passwordRequirements.MinimumNumeric)
            {
                return false;
            }

            if (punctuation < passwordRequirements.MinimumPunctuation)
            {
                return false;
            }

            // Both flags are already true when mixed case is not required, so this test matters
            // only when it is.
            if (passwordRequirements.RequireMixedCase && (!hasUpperCharacter || !hasLowerCharacter))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Needs an open connection, so it cannot be used after Disconnect or Dispose; the
        /// placeholder token is replaced by the system database name in brackets with any ]
        /// doubled, so "Sys]1" becomes "[Sys]]1]", which lets a statement name system database
        /// objects while connected to another database.
        /// </summary>
        internal SqlCommand CreateSqlCommand(string sqlStatement)
        {
            SqlCommand sqlCommand = Connection.CreateCommand();
            // The timeout is in seconds and comes from the setting, which maps zero or negative
            // values to 30.
            sqlCommand.CommandTimeout = AppSettings.SqlCommandTimeout;
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = sqlStatement.Replace("[DYNAMICS]", $"[{AppSettings.SystemDatabase?.Replace("]", "]]")}]"); ;
            return sqlCommand;
        }

        /// <summary>
        /// Same close as Dispose plus a log line; afterwards Connection returns null and Connected
        /// is false.
        /// </summary>
        internal void Disconnect()
        {
            sqlConnection?.Close();
            sqlConnection = null;
            Log.Write(MethodBase.GetCurrentMethod(), "End");
        }

        /// <summary>
        /// Builds the requirements from the first row of the settings query; with no row the
        /// parameterless PasswordRequirements applies, and query errors are logged with the current
        /// user and rethrown.
        /// </summary>
        internal PasswordRequirements GetPasswordRequirements()
        {
            try
            {
                using (var sqlCommand = CreateSqlCommand(Sql.GetPasswordControlSettings))
                {
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new PasswordRequirements(
                                reader.GetInt("MinimumLength"),
                                reader.GetInt("MinimumNumeric"),
                                reader.GetInt("MinimumPunctuation"),
                                reader.GetBoolean("RequireMixedCase"));
                        }

                        return new PasswordRequirements();
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "GetPasswordRequirements exception", exception, LoginUser?.UserId, true);
                throw;
            }
        }

        /// <summary>
        /// The alert stays off when the query returns no row; query errors are logged and rethrown.
        /// </summary>
        internal SystemSettings GetSystemSettings()
        {
            var systemSettings = new SystemSettings();
            systemSettings.EmailAlertForRejectTrx = false;

            try
            {
                using (var sqlCommand = CreateSqlCommand(Sql.GetSystemSettings))
                {
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            systemSettings.EmailAlertForRejectTrx = reader.GetBoolean("EmailAlertForRejectTrx");
                        }
                    }
                }

                return systemSettings;
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "GetSystemSettings exception", exception, LoginUser?.UserId, true);
                throw;
            }
        }

        /// <summary>
        /// Stores the user ID as the session's CONTEXT_INFO, so SQL run later on this connection
        /// can read it back with CONTEXT_INFO(); nothing happens when the connection is not open.
        /// </summary>
        internal void SetContextInfo(string loginUserId)
        {
            if (sqlConnection.State == ConnectionState.Open)
            {
                using (var sqlCommand = CreateSqlCommand("set context_info @context;"))
                {
                    // ASCII encoding turns any character outside that range into '?'.
                    sqlCommand.AddImage("@context", Encoding.ASCII.GetBytes(loginUserId));
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Records the login date for the given user, passed as a parameter of up to 15 characters;
        /// failures are logged with that user and rethrown.
        /// </summary>
        internal void UpdateLastLoginDate(string loginUserId)
        {
            try
            {
                using (var sqlCommand = CreateSqlCommand(Sql.UpdateLastLoginDate))
                {
                    sqlCommand.AddString("@UserID", 15, loginUserId);
                    sqlCommand.ExecuteNonQuery();
                }
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "UpdateLastLoginDate exception", exception, loginUserId, true);
                throw;
            }
        }

        /// <summary>
        /// Runs a parameterless update only when the connection is open and otherwise does nothing.
        /// </summary>
        internal void UpdateUserDefaults()
        {
            if (Connection.State == ConnectionState.Open)
            {
                using (var sqlCommand = CreateSqlCommand(Sql.UpdateUserDefaults))
                {
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Needs LoginUser to be set, which only the context constructor does; an empty stored
        /// password sends the check down the SQL login path, which may store a hash, and a stored
        /// value is compared as a salted hash.
        /// </summary>
        internal bool ValidatePassword(string password)
        {
            return string.IsNullOrWhiteSpace(LoginUser.EncryptedPassword) ? ValidatePassword(password, LoginUser.UserId) :
                ValidatePassword(password, LoginUser.EncryptedPassword, LoginUser.UserId);
        }

        /// <summary>
        /// Cleanup runs only when disposing is true; calling it twice is harmless because the field
        /// is null after the first call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                sqlConnection?.Close();
                sqlConnection = null;
            }
        }

        /// <summary>
        /// Succeeds when a SQL login built from the system database name and the user ID accepts
        /// the clear password. On success a new hash is stored only where the stored password is
        /// still empty, so the next sign-in takes the hash path, and true is returned whether or
        /// not a row changed. Any exception gives false.
        /// </summary>
        private static bool ValidatePassword(string clearPassword, string loginUserId)
        {
            try
            {
                SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder
                {
                    DataSource = AppSettings.SqlServer,
                    InitialCatalog = AppSettings.SystemDatabase
                };
                // "dbmssocn" selects the TCP/IP network library, as in Connect.
                if (AppSettings.SqlConnectionTcpOnly)
                {
                    sqlConnectionStringBuilder.NetworkLibrary = "dbmssocn";
                }

                bool passwordValidated = false;
                using (SqlConnection sqlConnection = new SqlConnection(sqlConnectionStringBuilder.ConnectionString))
                {
                    OlympicSqlConnection.Connect(sqlConnection, $"ProjectCostUser_{AppSettings.SystemDatabase}_{loginUserId}", clearPassword);
                    // Read inside the using block, because once disposed the connection would no
                    // longer report Open.
                    passwordValidated = sqlConnection.State == ConnectionState.Open;
                }

                if (passwordValidated)
                {
                    // This method is static and has no connection of its own, so it opens a
                    // separate service connection to the system database for the update.
                    using (var dataAccess = new DataAccess())
                    {
                        using (var sqlCommand = dataAccess.CreateSqlCommand("update pc01400 set zUserPassword = @UserPassword where zUserID = @UserID and zUserPassword = '';"))
                        {
                            sqlCommand.AddString("@UserID", 15, loginUserId);
                            sqlCommand.AddString("@UserPassword", 100, HashPassword(clearPassword));
                            sqlCommand.ExecuteNonQuery();
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "DataAccess.Connect exception using legacy ProjectCostUserPrefix method", exception, loginUserId, true);
                return false;
            }
        }

        /// <summary>
        /// Decodes the stored Base64, takes its first 28 bytes as the salt, rehashes the clear
        /// password with it and compares the full strings; invalid Base64 or a value shorter than
        /// 28 bytes throws and ends as false.
        /// </summary>
        private static bool ValidatePassword(string clearPassword, string encryptedPassword, string loginUserId)
        {
            try
            {
                var hashBytes = Convert.FromBase64String(encryptedPassword);
                var salt = new byte[28];
                Array.Copy(hashBytes, salt, 28);

                return HashPassword(clearPassword, salt).Equals(encryptedPassword);
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "VerifyPassword Exception", exception, loginUserId, true);
                return false;
            }
        }

        /// <summary>
        /// Builds the service login: the user ID is the prefix plus the system database name, and
        /// the password is derived from the configured connection string, which itself is never
        /// placed in the connection. Most failures are logged and leave the connection unopened for
        /// the constructor's check to report.
        /// </summary>
        private void Connect(string database)
        {
            // Also null when the configured value could not be decrypted, since that path returns
            // null.
            if (string.IsNullOrWhiteSpace(AppSettings.ConnectionString))
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Missing Connection String", null, false);
                return;
            }

            // The password is Base64 of SHA-512 over the UTF-16 connection string followed by a
            // fixed 16-byte salt; the 64-byte digest becomes an 88-character password.
            byte[] connectionStringBytes = Encoding.Unicode.GetBytes(AppSettings.ConnectionString);
            byte[] connectionStringSalt =
                    {
                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                    };
            byte[] hash = null;

            try
            {
                using (var sha512 = new SHA512CryptoServiceProvider())
                {
                    hash = sha512.ComputeHash(connectionStringBytes.Concat(connectionStringSalt).ToArray());
                }
            }
            catch (PlatformNotSupportedException)
            {
                using (var sha512 = new SHA512Managed())
                {
                    hash = sha512.ComputeHash(connectionStringBytes.Concat(connectionStringSalt).ToArray());
                }
            }

            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder
            {
                DataSource = AppSettings.SqlServer,
                UserID = $"{ProjectCostLoginPrefix}{AppSettings.SystemDatabase}",
                Password = Convert.ToBase64String(hash),
                InitialCatalog = database
            };

            if (AppSettings.SqlConnectionTcpOnly)
            {
                sqlConnectionStringBuilder.NetworkLibrary = "dbmssocn";
            }

            try
            {
                // If the builder's string is rejected here, the field keeps its earlier unopened
                // connection, which the constructor then reports.
                sqlConnection = new SqlConnection(sqlConnectionStringBuilder.ConnectionString);
                sqlConnection.Open();
            }
            catch (ArgumentException argumentException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlConnection.ConnectionString argument exception", argumentException, null, false);
                return;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlConnection.Open() invalid operation exception", invalidOperationException, null, false);
                return;
            }
            catch (SqlException sqlException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlConnection.Open() Sql exception", sqlException, null, false);
                // These two database states are rethrown as SqlException so callers can tell them
                // apart from the LoginFailedException that other failures turn into.
                if (sqlException.Number == SqlErrors.DatabaseInRestrictedUserMode || sqlException.Number == SqlErrors.DatabaseInSingleUserMode)
                {
                    throw;
                }

                return;
            }

            // Only logged; the constructor's own state check throws for this case.
            if (sqlConnection.State != ConnectionState.Open)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), $"SqlConnection.State: {sqlConnection.State}", null, false);
            }
        }

        /// <summary>
        /// Returns the first row matching the user ID, passed as up to 15 characters, or null when
        /// none matches; query errors are logged and rethrown.
        /// </summary>
        private LoginUser GetLoginUser(string loginUserId)
        {
            try
            {
                using (var sqlCommand = CreateSqlCommand(Sql.GetLoginUser))
                {
                    sqlCommand.AddString("@UserID", 15, loginUserId);

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new LoginUser(
                                reader.GetString("UserID"),
                                reader.GetString("UserName"),
                                reader.GetString("EmailAddress"),
                                reader.GetBoolean("MustChangePassword"),
                                reader.GetString("WindowsID"),
                                reader.GetString("UserPassword"));
                        }

                        return null;
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "GetLoginUser exception", exception, loginUserId, true);
                throw;
            }
        }

        /// <summary>
        /// Reads appSettings and the suite's connection string from web.config on each property
        /// access, applying defaults and range checks; only the attachment rule is kept in the two
        /// static fields after its first read.
        /// </summary>
        internal static class AppSettings
        {
            private const string AllowableVarianceMinimumKey = "AllowableVarianceMinimum";
            private const string AttachmentTypesKey = "AttachmentTypes";
            private const string BlockedFileTypesOverrideKey = "BlockedFileTypesOverride";
            private const string DisableExpenseKey = "DisableExpense";
            private const string DisableTimeKey = "DisableTime";
            private const string EmailAlertSubjectKey = "EmailAlertSubject";
            private const string EmailAlertTemplateFileKey = "EmailAlertTemplateFile";
            private const string LockoutFeaturesEnabledKey = "LockoutFeaturesEnabled";
            private const string LockoutWindowMinutesKey = "LockoutWindowMinutes";
            private const string MaxAttachmentSizeSettingKey = "MaxAttachmentSize";
            private const string PayPeriodReturnDaysKey = "PayPeriodReturnDays";
            private const string RecentTransactionLimitDaysSettingKey = "RecentTransactionLimitDays";
            private const string RecentTransactionLimitNumberSettingKey = "RecentTransactionLimitNumber";
            private const string ShowSqlPasswordInTraceSettingKey = "ShowPasswordInTrace";
            private const string SqlCommandTimeoutKey = "SqlCommandTimeout";
            private const string SqlConnectionTcpOnlyKey = "SqlConnectionTcpOnly";
            private const string SqlServerKey = "SqlServer";
            private const string StandardSalesOrderCommentsKey = "StandardSalesOrderComments";
            private const string SubmissionReturnCountKey = "SubmissionReturnCount";
            private const string SystemDatabaseKey = "SystemDatabase";
            private const string ProjectCostWebSuiteConnectionStringSetting = "ProjectCostWebSuite";
            /// <summary>
            /// Null until either attachment property is first read; GetAttachmentTypesSetting
            /// always sets it together with the list.
            /// </summary>
            private static AllowAttachmentTypes? allowAttachmentTypes;
            private static string[] attachmentTypeList;

            /// <summary>
            /// Falls back to 0.01 when ToDecimal gives null for the setting.
            /// </summary>
            public static decimal AllowableVarianceMinimum => System.Web.Configuration.WebConfigurationManager.AppSettings[AllowableVarianceMinimumKey].ToDecimal() ?? 0.01m;
            public static AllowAttachmentTypes AllowAttachmentTypes
            {
                get
                {
                    // Whichever attachment property is read first fills both cached fields.
                    if (!allowAttachmentTypes.HasValue)
                    {
                        GetAttachmentTypesSetting();
                    }

                    return allowAttachmentTypes.Value;
                }
            }
            public static string[] AttachmentTypeList
            {
                get
                {
                    if (attachmentTypeList == null)
                    {
                        GetAttachmentTypesSetting();
                    }

                    return attachmentTypeList;
                }
            }
            /// <summary>
            /// Each access reads and splits the setting again and returns a new array.
            /// </summary>
            public static string[] BlockedFileTypesOverride => System.Web.Configuration.WebConfigurationManager.AppSettings[BlockedFileTypesOverrideKey].SplitFileTypeList().ToArray();
            /// <summary>
            /// The stored value is passed through D; a missing entry passes null and yields null,
            /// which Connect reports as a missing connection string.
            /// </summary>
            public static string ConnectionString => D(System.Web.Configuration.WebConfigurationManager.ConnectionStrings[ProjectCostWebSuiteConnectionStringSetting]?.ConnectionString);
            public static bool DisableExpense => System.Web.Configuration.WebConfigurationManager.AppSettings[DisableExpenseKey].ToBoolean(false);
            public static bool DisableTime => System.Web.Configuration.WebConfigurationManager.AppSettings[DisableTimeKey].ToBoolean(false);
            /// <summary>
            /// The default applies only when the key is missing; an empty value stays empty after
            /// Trim.
            /// </summary>
            public static string EmailAlertSubject => System.Web.Configuration.WebConfigurationManager.AppSettings[EmailAlertSubjectKey]?.Trim() ?? "Time & Expense Transactions Need Your Attention";
            public static string EmailAlertTemplateFile => System.Web.Configuration.WebConfigurationManager.AppSettings[EmailAlertTemplateFileKey]?.Trim();
            public static bool LockoutFeaturesEnabled => System.Web.Configuration.WebConfigurationManager.AppSettings[LockoutFeaturesEnabledKey].ToBoolean(false);
            /// <summary>
            /// Zero or negative values fall back to 30, so "0" gives 30 and "45" gives 45; the
            /// setting is read twice to do the check.
            /// </summary>
            public static int LockoutWindowMinutes => System.Web.Configuration.WebConfigurationManager.AppSettings[LockoutWindowMinutesKey].ToInt(30) <= 0
                ? 30 : System.Web.Configuration.WebConfigurationManager.AppSettings[LockoutWindowMinutesKey].ToInt(30);
            /// <summary>
            /// The default, 10485760, is 10 × 1024 × 1024; zero or negative values fall back to it.
            /// </summary>
            public static int MaxAttachmentSize => System.Web.Configuration.WebConfigurationManager.AppSettings[MaxAttachmentSizeSettingKey].ToInt(10485760) <= 0
                ? 10485760 : System.Web.Configuration.WebConfigurationManager.AppSettings[MaxAttachmentSizeSettingKey].ToInt(10485760);
            public static int PayPeriodReturnDays => System.Web.Configuration.WebConfigurationManager.AppSettings[PayPeriodReturnDaysKey].ToInt(100) <= 0
                ? 100 : System.Web.Configuration.WebConfigurationManager.AppSettings[PayPeriodReturnDaysKey].ToInt(100);
            /// <summary>
            /// Only negative values fall back here, so "0" is kept as 0, unlike the settings that
            /// also reject zero.
            /// </summary>
            public static int RecentTransactionLimitDays => System.Web.Configuration.WebConfigurationManager.AppSettings[RecentTransactionLimitDaysSettingKey].ToInt(30) < 0
                ? 30 : System.Web.Configuration.WebConfigurationManager.AppSettings[RecentTransactionLimitDaysSettingKey].ToInt(30);
            public static int RecentTransactionLimitNumber => System.Web.Configuration.WebConfigurationManager.AppSettings[RecentTransactionLimitNumberSettingKey].ToInt(50) < 0
                ? 50 : System.Web.Configuration.WebConfigurationManager.AppSettings[RecentTransactionLimitNumberSettingKey].ToInt(50);
            /// <summary>
            /// The cast keeps the underlying numeric value, so the two enums have to agree value
            /// for value.
            /// </summary>
            public static AttachmentTypes AttachmentTypes => (AttachmentTypes)AllowAttachmentTypes;
            public static DataContracts.Approval.InitializeApprovalBy InitializeApprovalBy => System.Web.Configuration.WebConfigurationManager.AppSettings["InitializeApprovalBy"].ToEnum(DataContracts.Approval.InitializeApprovalBy.UserAndProjectSecurity);
            public static bool DebugControllerEnabled => System.Web.Configuration.WebConfigurationManager.AppSettings["DebugControllerEnabled"].ToBoolean(false);
            public static bool DisableSubmissionVoucherInfo => System.Web.Configuration.WebConfigurationManager.AppSettings["DisableSubmissionVoucherInfo"].ToBoolean(false);
            public static string SecurityKey => System.Web.Configuration.WebConfigurationManager.AppSettings["SecurityKey"]?.Trim();
            public static bool ServiceLogEnabled => System.Web.Configuration.WebConfigurationManager.AppSettings["ServiceLogEnabled"].ToBoolean(false);
            /// <summary>
            /// No range check: zero or negative values are returned as written.
            /// </summary>
            public static int ServiceLogRetentionDays => System.Web.Configuration.WebConfigurationManager.AppSettings["ServiceLogRetentionDays"].ToInt(30);
            public static bool SqlOverrideEnabled => System.Web.Configuration.WebConfigurationManager.AppSettings["SqlOverrideEnabled"].ToBoolean(false);
            public static string SrsReportManagerUrlOverride => System.Web.Configuration.WebConfigurationManager.AppSettings["SrsReportManagerUrlOverride"]?.Trim();
            public static bool TraceEnabled => System.Web.Configuration.WebConfigurationManager.AppSettings["TraceEnabled"].ToBoolean(false);
            public static bool TraceRemoteEnabled => System.Web.Configuration.WebConfigurationManager.AppSettings["TraceRemoteEnabled"].ToBoolean(false);
            public static bool ShowSqlPasswordInTrace => System.Web.Configuration.WebConfigurationManager.AppSettings[ShowSqlPasswordInTraceSettingKey].ToBoolean(false);
            /// <summary>
            /// Used as the command timeout in seconds; zero or negative values fall back to 30.
            /// </summary>
            public static int SqlCommandTimeout => System.Web.Configuration.WebConfigurationManager.AppSettings[SqlCommandTimeoutKey].ToInt(30) <= 0
                ? 30 : System.Web.Configuration.WebConfigurationManager.AppSettings[SqlCommandTimeoutKey].ToInt(30);
            public static bool SqlConnectionTcpOnly => System.Web.Configuration.WebConfigurationManager.AppSettings[SqlConnectionTcpOnlyKey].ToBoolean(false);
            public static string SqlServer => System.Web.Configuration.WebConfigurationManager.AppSettings[SqlServerKey]?.Trim();
            public static bool StandardSalesOrderComments => System.Web.Configuration.WebConfigurationManager.AppSettings[StandardSalesOrderCommentsKey].ToBoolean(true);
            /// <summary>
            /// Unlike the other count settings, this one is not range-checked.
            /// </summary>
            public static int SubmissionReturnCount => System.Web.Configuration.WebConfigurationManager.AppSettings[SubmissionReturnCountKey].ToInt(6);
            /// <summary>
            /// Trimmed, and null when the key is missing, which makes the parameterless DataAccess
            /// constructor throw ArgumentNullException.
            /// </summary>
            public static string SystemDatabase => System.Web.Configuration.WebConfigurationManager.AppSettings[SystemDatabaseKey]?.Trim();

            /// <summary>
            /// Decodes a Base64 value whose first 16 bytes are the IV and the rest is AES
            /// ciphertext under the built-in key, then unprotects the decrypted bytes with DPAPI at
            /// machine scope and the fixed entropy, and reads them as UTF-8; any failure is logged
            /// and gives null.
            /// </summary>
            private static string D(string s)
            {
                try
                {
                    if (s == null) return null;

                    var src = Convert.FromBase64String(s);
                    List<byte> iv = new List<byte>();
                    List<byte> buffer = new List<byte>();

                    // A value shorter than 16 bytes leaves the IV too short, setting it then
                    // throws, and the method returns null.
                    for (int i = 0; i < src.Length; i++)
                    {
                        if (i < 16)
                        {
                            iv.Add(src[i]);
                        }
                        else
                        {
                            buffer.Add(src[i]);
                        }
                    }

                    byte[] key =
                    {
                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                    };

                    using (var aes = new AesCryptoServiceProvider())
                    {
                        aes.Key = key;
                        aes.IV = iv.ToArray();

                        using (var ms = new System.IO.MemoryStream())
                        {
                            using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                            {
                                var data = buffer.ToArray();
                                cs.Write(data, 0, data.Length);
                                // The final block must be flushed before the stream is read so the
                                // last block is decrypted and its padding removed.
                                cs.FlushFinalBlock();

                                var decrypted = ms.ToArray();
                                byte[] entropy =
                                {
                                    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                                };
                                // Machine scope means the value can be unprotected only on the
                                // machine where it was protected, by any account on that machine.
                                var unprotected = ProtectedData.Unprotect(decrypted, entropy, DataProtectionScope.LocalMachine);

                                return Encoding.UTF8.GetString(unprotected);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.Warn(MethodBase.GetCurrentMethod(), "D Error", exception, null, false);
                    return null;
                }
            }

            /// <summary>
            /// Parses a "mode:list" value such as "Allow:pdf" into AllowListed with the list
            /// SplitFileTypeList makes from "pdf"; "deny" gives DenyListed, and the mode is matched
            /// without regard to case.
            /// </summary>
            private static void GetAttachmentTypesSetting()
            {
                bool parseError = true;
                // Parts are trimmed and empty ones dropped, so "allow:" leaves one part and
                // "a:b:c" leaves three, and both fail the two-part test below.
                var attachmentTypes = System.Web.Configuration.WebConfigurationManager.AppSettings[AttachmentTypesKey]?.Split(':').Select(s => s.Trim()).Where(s => !string.IsNullOrWhiteSpace(s))?.ToArray();
                if (attachmentTypes != null && attachmentTypes.Length == 2)
                {
                    var attachmentTypeList = attachmentTypes[1].SplitFileTypeList();
                    if (attachmentTypeList.Any())
                    {
                        switch (attachmentTypes[0].ToLowerInvariant())
                        {
                            case "allow":
                                allowAttachmentTypes = AllowAttachmentTypes.AllowListed;
                                // The local variable shares the field's name, so the class name is
                                // needed to reach the static field.
                                AppSettings.attachmentTypeList = attachmentTypeList.ToArray();
                                parseError = false;
                                break;

                            case "deny":
                                allowAttachmentTypes = AllowAttachmentTypes.DenyListed;
                                AppSettings.attachmentTypeList = attachmentTypeList.ToArray();
                                parseError = false;
                                break;

                            default:
                                break;
                        }
                    }
                }

                // Any other shape, an empty list or an unknown mode allows every type and leaves
                // the list empty.
                if (parseError)
                {
                    allowAttachmentTypes = AllowAttachmentTypes.All;
                    AppSettings.attachmentTypeList = new string[] { };
                }
            }
        }
    }
}
