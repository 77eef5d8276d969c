/*
 * Reads and writes the system database's password policy and flags every user to change password.
 * Each method opens its own DataAccess on the System database and runs one command whose SQL text
 * comes from the embedded-resource properties of Sql. GetPasswordControlSettings reads at most one
 * row through the nested PasswordControlSettingsDataReader, which caches column ordinals in static
 * fields and exposes each column as a typed property. Errors are not caught here; SystemUserSetup
 * wraps these calls and turns exceptions into failure responses.
 */
using IxsaRen.ReportIntegration.DexAssembly.Extensions;

namespace IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup
{
    static class Data
    {
        /// <summary>
        /// Runs the stored statement with no parameters; the affected-row count from
        /// ExecuteNonQuery is discarded.
        /// </summary>
        public static void AllUsersMustChangePassword()
        {
            using (DataAccess dataAccess = new DataAccess(UseDatabase.System))
            {
                using (var command = dataAccess.CreateSqlCommand(Sql.AllUsersMustChangePassword))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        public static GetPasswordControlSettingsResponse GetPasswordControlSettings()
        {
            using (DataAccess dataAccess = new DataAccess(UseDatabase.System))
            {
                using (var command = dataAccess.CreateSqlCommand(Sql.GetPasswordControlSettings))
                {
                    using (PasswordControlSettingsDataReader dataReader = DataReader.Create<PasswordControlSettingsDataReader>(command.ExecuteReader()))
                    {
                        // Only the first row is used; any further rows are ignored.
                        if (dataReader.Read())
                        {
                            return new GetPasswordControlSettingsResponse(dataReader.ExpireDays, dataReader.MinimumLength, dataReader.MinimumNumeric, dataReader.MinimumPunctuation, dataReader.RequireMixedCase);
                        }
                        else
                        {
                            // With no row, the policy comes back as all zeros with mixed case off,
                            // not as an error.
                            return new GetPasswordControlSettingsResponse(0, 0, 0, 0, false);
                        }
                    }
                }
            }
        }

        public static void SavePasswordControlSettings(short expireDays, short minimumLength, short minimumNumeric, short minimumPunctuation, bool requireMixedCase)
        {
            using (DataAccess dataAccess = new DataAccess(UseDatabase.System))
            {
                using (var command = dataAccess.CreateSqlCommand(Sql.SavePasswordControlSettings))
                {
                    // Values are passed as given with no range check here, so zero or negative
                    // numbers reach the database unchanged; parameter names must match those in
                    // the embedded SQL.
                    command.AddShort("@PasswordExpireDays", expireDays);
                    command.AddShort("@PasswordMinimumLength", minimumLength);
                    command.AddShort("@PasswordMinimumNumeric", minimumNumeric);
                    command.AddShort("@PasswordMinimumPunctuation", minimumPunctuation);
                    command.AddBoolean("@PasswordRequireBothUpperAndLowerCase", requireMixedCase);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Typed view of the settings row. The ordinals live in static fields and are filled only
        /// on the first Initialize, so every later reader of this type uses the positions found
        /// that first time; the query must keep returning these five columns in the same order.
        /// </summary>
        class PasswordControlSettingsDataReader : DataReader
        {
            static private bool initialized = false;
            static private int expireDaysOrdinal;
            static private int minimumLengthOrdinal;
            static private int minimumNumericOrdinal;
            static private int minimumPunctuationOrdinal;
            static private int requireMixedCaseOrdinal;

            public short ExpireDays
            {
                // The indexer yields a boxed value; "as short?" gives null for DBNull or for any
                // other type, such as an int column, and that null becomes ArgumentNullException
                // named after the property.
                get { return (SqlDataReader[Data.PasswordControlSettingsDataReader.expireDaysOrdinal] as short?) ?? throw new System.ArgumentNullException("ExpireDays"); }
            }

            public short MinimumLength
            {
                get { return (SqlDataReader[Data.PasswordControlSettingsDataReader.minimumLengthOrdinal] as short?) ?? throw new System.ArgumentNullException("MinimumLength"); }
            }

            public short MinimumNumeric
            {
                get { return (SqlDataReader[Data.PasswordControlSettingsDataReader.minimumNumericOrdinal] as short?) ?? throw new System.ArgumentNullException("MinimumNumeric"); }
            }

            public short MinimumPunctuation
            {
                get { return (SqlDataReader[Data.PasswordControlSettingsDataReader.minimumPunctuationOrdinal] as short?) ?? throw new System.ArgumentNullException("MinimumPunctuation"); }
            }

            public bool RequireMixedCase
            {
                // Same pattern for the bit column: DBNull or a non-bool value raises
                // ArgumentNullException.
                get { return (SqlDataReader[Data.PasswordControlSettingsDataReader.requireMixedCaseOrdinal] as bool?) ?? throw new System.ArgumentNullException("RequireMixedCase"); }
            }

            override protected void Initialize()
            {
                // The static flag skips the GetOrdinal lookups on later readers; GetOrdinal throws
                // if a named column is absent.
                if (!initialized)
                {
                    expireDaysOrdinal = SqlDataReader.GetOrdinal("ExpireDays");
                    minimumLengthOrdinal = SqlDataReader.GetOrdinal("MinimumLength");
                    minimumNumericOrdinal = SqlDataReader.GetOrdinal("MinimumNumeric");
                    minimumPunctuationOrdinal = SqlDataReader.GetOrdinal("MinimumPunctuation");
                    requireMixedCaseOrdinal = SqlDataReader.GetOrdinal("RequireMixedCase");
                    initialized = true;
                }
            }
        }
    }
}
