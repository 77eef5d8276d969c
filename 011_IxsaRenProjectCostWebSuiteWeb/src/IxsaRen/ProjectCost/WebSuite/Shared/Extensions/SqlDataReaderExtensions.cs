/*
 * Every getter turns the column name into an ordinal with GetOrdinal, which throws when the
 * current row has no such column, and then calls the reader's typed getter by position, so a
 * column of another SQL type throws rather than being converted. The null-tolerant getters call
 * IsDBNull on that same ordinal before reading.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    /// <summary>
    /// Reads a column of the current row by its name. The plain getters throw on NULL; the
    /// OrDefault/OrNull/Nullable getters give null for it.
    /// </summary>
    [DebuggerStepThrough]
    internal static class SqlDataReaderExtensions
    {
        internal static bool GetBoolean(this SqlDataReader reader, string name) => reader.GetBoolean(reader.GetOrdinal(name));

        internal static byte GetByte(this SqlDataReader reader, string name) => reader.GetByte(reader.GetOrdinal(name));

        /// <summary>
        /// Goes through GetImage, so a NULL column gives null here instead of throwing.
        /// </summary>
        internal static byte[] GetBytes(this SqlDataReader reader, string name) => reader.GetImage(name);

        internal static DateTime GetDateTime(this SqlDataReader reader, string name) => reader.GetDateTime(reader.GetOrdinal(name));

        /// <summary>
        /// Gives null for a NULL column, just as GetDateTimeOrNull does; GetNullableDateTime is the
        /// getter that gives default(DateTime) instead.
        /// </summary>
        internal static DateTime? GetDateTimeOrDefault(this SqlDataReader reader, string name) => reader.GetDateTimeOrNull(name);

        internal static DateTime? GetDateTimeOrNull(this SqlDataReader reader, string name)
        {
            var ordinal = reader.GetOrdinal(name);
            // The cast gives both branches of the conditional the type DateTime?, so null can be
            // one of them.
            return reader.IsDBNull(ordinal) ? (DateTime?)null : reader.GetDateTime(ordinal);
        }

        internal static decimal GetDecimal(this SqlDataReader reader, string name) => reader.GetDecimal(reader.GetOrdinal(name));

        /// <summary>
        /// GetValue returns DBNull.Value for a NULL column, and the as cast turns that into null; a
        /// column holding any other non-binary value also gives null.
        /// </summary>
        internal static byte[] GetImage(this SqlDataReader reader, string name) => reader.GetValue(reader.GetOrdinal(name)) as byte[];

        internal static int GetInt(this SqlDataReader reader, string name) => reader.GetInt32(reader.GetOrdinal(name));

        internal static short GetShort(this SqlDataReader reader, string name) => reader.GetInt16(reader.GetOrdinal(name));

        internal static string GetString(this SqlDataReader reader, string name) => reader.GetString(reader.GetOrdinal(name));

        /// <summary>A NULL column gives default(DateTime).</summary>
        internal static DateTime GetNullableDateTime(this SqlDataReader reader, string name) => reader.GetDateTimeOrNull(name) ?? default(DateTime);

        /// <summary>A NULL column gives 0.</summary>
        internal static int GetNullableInt32(this SqlDataReader reader, string name)
        {
            var ordinal = reader.GetOrdinal(name);
            // A NULL column and a stored 0 both come back as 0, so callers can't tell them apart.
            return reader.IsDBNull(ordinal) ? 0 : reader.GetInt32(ordinal);
        }

        internal static string GetNullableString(this SqlDataReader reader, string name)
        {
            var ordinal = reader.GetOrdinal(name);
            return reader.IsDBNull(ordinal) ? null : reader.GetString(ordinal);
        }
    }
}
