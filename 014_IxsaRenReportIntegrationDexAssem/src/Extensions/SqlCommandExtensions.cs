using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
    /// <summary>
    /// Parameters by name: Add*(name, value) adds an input parameter, Add*(name) or
    /// AddString(name, size) an output parameter; Get*(name) reads an output parameter, null for
    /// DBNull.
    /// </summary>
    [DebuggerStepThrough]
    public static class SqlCommandExtensions
    {
        public static SqlParameter AddBoolean(this SqlCommand command, string name) => AddOutput(command, name, SqlDbType.Bit, 0);

        public static SqlParameter AddBoolean(this SqlCommand command, string name, bool value) => AddInput(command, name, SqlDbType.Bit, 0, value);

        public static SqlParameter AddDateTime(this SqlCommand command, string name) => AddOutput(command, name, SqlDbType.DateTime, 0);

        public static SqlParameter AddDateTime(this SqlCommand command, string name, DateTime value) => AddInput(command, name, SqlDbType.DateTime, 0, value);

        public static SqlParameter AddInt(this SqlCommand command, string name) => AddOutput(command, name, SqlDbType.Int, 0);

        public static SqlParameter AddInt(this SqlCommand command, string name, int value) => AddInput(command, name, SqlDbType.Int, 0, value);

        public static SqlParameter AddShort(this SqlCommand command, string name) => AddOutput(command, name, SqlDbType.SmallInt, 0);

        public static SqlParameter AddShort(this SqlCommand command, string name, short value) => AddInput(command, name, SqlDbType.SmallInt, 0, value);

        /// <summary>
        /// Output varchar of the given size; -1 is varchar(max).
        /// </summary>
        public static SqlParameter AddString(this SqlCommand command, string name, int size) => AddOutput(command, name, SqlDbType.VarChar, size);

        /// <summary>
        /// Input varchar; a null value is sent as an empty string, since the tables keep no nulls.
        /// </summary>
        public static SqlParameter AddString(this SqlCommand command, string name, int size, string value) => AddInput(command, name, SqlDbType.VarChar, size, value ?? string.Empty);

        public static SqlParameter AddText(this SqlCommand command, string name, string value) => AddInput(command, name, SqlDbType.Text, -1, value ?? string.Empty);

        public static bool? GetBoolean(this SqlCommand command, string name) => Value(command, name) as bool?;

        public static DateTime? GetDateTime(this SqlCommand command, string name) => Value(command, name) as DateTime?;

        public static int? GetInt(this SqlCommand command, string name) => Value(command, name) as int?;

        public static short? GetShort(this SqlCommand command, string name) => Value(command, name) as short?;

        public static string GetString(this SqlCommand command, string name) => Value(command, name) as string;

        private static SqlParameter AddInput(SqlCommand command, string name, SqlDbType type, int size, object value)
        {
            var parameter = command.Parameters.Add(name, type, size);
            parameter.Value = value;
            return parameter;
        }

        private static SqlParameter AddOutput(SqlCommand command, string name, SqlDbType type, int size)
        {
            var parameter = command.Parameters.Add(name, type, size);
            parameter.Direction = ParameterDirection.Output;
            return parameter;
        }

        private static object Value(SqlCommand command, string name)
        {
            var value = command.Parameters[name].Value;
            return value == DBNull.Value ? null : value;
        }
    }

    /// <summary>
    /// Columns by name; null for DBNull.
    /// </summary>
    [DebuggerStepThrough]
    public static class SqlDataReaderExtensions
    {
        public static int? GetInt(this SqlDataReader reader, string name) => Value(reader, name) as int?;

        public static short? GetShort(this SqlDataReader reader, string name) => Value(reader, name) as short?;

        public static string GetString(this SqlDataReader reader, string name) => Value(reader, name) as string;

        private static object Value(SqlDataReader reader, string name)
        {
            var value = reader[name];
            return value == DBNull.Value ? null : value;
        }
    }
}
