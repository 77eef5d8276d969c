/*
 * Reads a column of the current row by name. Each method looks up the ordinal with GetOrdinal,
 * which throws if no column has that name, and then calls the typed getter, which throws on SQL
 * NULL unless the method checks for it.
 */
using System.Data.SqlClient;

namespace IxsaRen.Reporting.WebSuite.Setup.Extensions
{
    [System.Diagnostics.DebuggerStepThrough]
    internal static class SqlDataReaderExtensions
    {
        internal static bool GetBoolean(this SqlDataReader sqlDataReader, string name)
        {
            return sqlDataReader.GetBoolean(sqlDataReader.GetOrdinal(name));
        }

        internal static System.DateTime GetDateTime(this SqlDataReader sqlDataReader, string name)
        {
            return sqlDataReader.GetDateTime(sqlDataReader.GetOrdinal(name));
        }

        internal static System.DateTime? GetDateTimeOrDefault(this SqlDataReader sqlDataReader, string name)
        {
            // The ordinal is looked up twice, once for the null test and once for the read.
            if (sqlDataReader.IsDBNull(sqlDataReader.GetOrdinal(name)))
            {
                return null;
            }
            else
            {
                return sqlDataReader.GetDateTime(sqlDataReader.GetOrdinal(name));
            }
        }

        internal static decimal GetDecimal(this SqlDataReader sqlDataReader, string name)
        {
            return sqlDataReader.GetDecimal(sqlDataReader.GetOrdinal(name));
        }

        internal static byte[] GetImage(this SqlDataReader sqlDataReader, string name)
        {
            // The 'as' cast turns DBNull, or any value that is not a byte array, into null instead
            // of throwing.
            return sqlDataReader.GetValue(sqlDataReader.GetOrdinal(name)) as byte[];
        }

        internal static int GetInt(this SqlDataReader sqlDataReader, string name)
        {
            return sqlDataReader.GetInt32(sqlDataReader.GetOrdinal(name));
        }

        internal static short GetShort(this SqlDataReader sqlDataReader, string name)
        {
            return sqlDataReader.GetInt16(sqlDataReader.GetOrdinal(name));
        }

        internal static string GetString(this SqlDataReader sqlDataReader, string name)
        {
            return sqlDataReader.GetString(sqlDataReader.GetOrdinal(name));
        }
    }
}
