/*
 * Adds typed parameters to a SqlCommand and reads output parameter values back after the command
 * has run. Each Add method comes in two forms: without a value it creates an Output parameter, and
 * with a value it creates an Input parameter. A stored procedure call is therefore built by adding
 * inputs and outputs by name, executing, and then calling the matching Get method with the same
 * name. The Get methods turn DBNull into null and otherwise cast the stored value to the method's
 * nullable type.
 */
using System.Data;
using System.Data.SqlClient;

namespace IxsaRen.Reporting.WebSuite.Setup.Extensions
{
    [System.Diagnostics.DebuggerStepThrough]
    internal static class SqlCommandExtensions
    {
        /// <summary>
        /// Creates an Output parameter of SQL type bigint, to be read with GetBigInt under the same
        /// name after execution.
        /// </summary>
        internal static void AddBigInt(this SqlCommand sqlCommand, string name)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.BigInt);
            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// The value boxed here is a long, which matches SqlDbType.BigInt and the long? cast in
        /// GetBigInt.
        /// </summary>
        internal static void AddBigInt(this SqlCommand sqlCommand, string name, long value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.BigInt);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddBoolean(this SqlCommand sqlCommand, string name)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Bit);
            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// A .NET bool is sent as SQL bit and comes back through GetBoolean.
        /// </summary>
        internal static void AddBoolean(this SqlCommand sqlCommand, string name, bool value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Bit);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddDateTime(this SqlCommand sqlCommand, string name)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.DateTime);
            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddDateTime(this SqlCommand sqlCommand, string name, System.DateTime value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.DateTime);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value;

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// When the value is missing it is sent as DBNull.Value, so the parameter carries SQL NULL.
        /// Unlike the non-nullable overloads, this one checks sqlCommand up front and throws
        /// ArgumentNullException.
        /// </summary>
        internal static void AddDateTime(this SqlCommand sqlCommand, string name, System.DateTime? value)
        {
            if (sqlCommand == null)
            {
                throw new System.ArgumentNullException("sqlCommand");
            }

            SqlParameter parameter = new SqlParameter(name, SqlDbType.DateTime);
            parameter.Direction = ParameterDirection.Input;
            // The object cast lets the conditional mix a DateTime with DBNull.Value.
            parameter.Value = value.HasValue ? (object)value.GetValueOrDefault() : System.DBNull.Value;

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// Decimal parameters use precision 19 and scale 5: up to 19 digits in all, 5 of them after
        /// the point, which leaves 14 before it. Example: 12345678901234.12345 fits exactly.
        /// </summary>
        internal static void AddDecimal(this SqlCommand sqlCommand, string name)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Decimal);
            parameter.Precision = 19;
            parameter.Scale = 5;
            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddDecimal(this SqlCommand sqlCommand, string name, decimal value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Decimal);
            parameter.Precision = 19;
            parameter.Scale = 5;
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value;

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// Same null handling as the nullable DateTime overload: no value becomes DBNull.Value, and
        /// a null command throws ArgumentNullException.
        /// </summary>
        internal static void AddDecimal(this SqlCommand sqlCommand, string name, decimal? value)
        {
            if (sqlCommand == null)
            {
                throw new System.ArgumentNullException("sqlCommand");
            }

            SqlParameter parameter = new SqlParameter(name, SqlDbType.Decimal);
            parameter.Precision = 19;
            parameter.Scale = 5;
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value.HasValue ? (object)value.GetValueOrDefault() : System.DBNull.Value;

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// Keeps precision 19 but uses scale 7, which leaves 12 digits before the point and 7
        /// after. The output is read back with the same GetDecimal as the scale-5 form.
        /// </summary>
        internal static void AddDecimal7(this SqlCommand sqlCommand, string name)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Decimal);
            parameter.Precision = 19;
            parameter.Scale = 7;
            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddDecimal7(this SqlCommand sqlCommand, string name, decimal value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Decimal);
            parameter.Precision = 19;
            parameter.Scale = 7;
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value;

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// Image parameters carry raw bytes; the input overload takes the array as it is.
        /// </summary>
        internal static void AddImage(this SqlCommand sqlCommand, string name)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Image);
            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddImage(this SqlCommand sqlCommand, string name, byte[] image)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Image);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = image;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddInt(this SqlCommand sqlCommand, string name)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Int);
            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddInt(this SqlCommand sqlCommand, string name, int value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Int);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddShort(this SqlCommand sqlCommand, string name)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.SmallInt);
            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }

        internal static void AddShort(this SqlCommand sqlCommand, string name, short value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.SmallInt);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value;

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// Creates an output varchar of the given size. The size caps the length of the text the
        /// server can return.
        /// </summary>
        internal static void AddString(this SqlCommand sqlCommand, string name, int size)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.VarChar, size);
            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// A null string is sent as DBNull.Value. The text goes as varchar, not nvarchar.
        /// </summary>
        internal static void AddString(this SqlCommand sqlCommand, string name, int size, string value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.VarChar, size);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = (value == null ? System.DBNull.Value : (object)value);

            sqlCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// Reads the parameter's Value after the command has executed, and DBNull becomes null. The
        /// cast unboxes, so it succeeds only when the stored value is a long or null; any other
        /// boxed type throws InvalidCastException.
        /// </summary>
        internal static long? GetBigInt(this SqlCommand sqlCommand, string name)
        {
            // Indexing by a name that was never added throws. Before execution an output
            // parameter's Value is null rather than DBNull, and the cast below then returns null
            // as well.
            if (sqlCommand.Parameters[name].Value == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                return (long?)sqlCommand.Parameters[name].Value;
            }
        }

        internal static bool? GetBoolean(this SqlCommand sqlCommand, string name)
        {
            if (sqlCommand.Parameters[name].Value == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                return (bool?)sqlCommand.Parameters[name].Value;
            }
        }

        internal static System.DateTime? GetDateTime(this SqlCommand sqlCommand, string name)
        {
            if (sqlCommand.Parameters[name].Value == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                return (System.DateTime?)sqlCommand.Parameters[name].Value;
            }
        }

        /// <summary>
        /// Serves parameters added through both AddDecimal and AddDecimal7, since both are
        /// SqlDbType.Decimal.
        /// </summary>
        internal static decimal? GetDecimal(this SqlCommand sqlCommand, string name)
        {
            if (sqlCommand.Parameters[name].Value == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                return (decimal?)sqlCommand.Parameters[name].Value;
            }
        }

        internal static int? GetInt(this SqlCommand sqlCommand, string name)
        {
            if (sqlCommand.Parameters[name].Value == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                return (int?)sqlCommand.Parameters[name].Value;
            }
        }

        internal static short? GetShort(this SqlCommand sqlCommand, string name)
        {
            if (sqlCommand.Parameters[name].Value == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                return (short?)sqlCommand.Parameters[name].Value;
            }
        }

        /// <summary>
        /// Both DBNull and a null Value come back as null.
        /// </summary>
        internal static string GetString(this SqlCommand sqlCommand, string name)
        {
            if (sqlCommand.Parameters[name].Value == System.DBNull.Value)
            {
                return null;
            }
            else
            {
                return (string)sqlCommand.Parameters[name].Value;
            }
        }
    }
}
