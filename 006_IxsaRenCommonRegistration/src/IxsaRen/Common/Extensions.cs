/*
 * Extension helpers that build a text SqlCommand from a connection, attach Bit and VarChar
 * parameters as either input values or output slots, and read those output slots back after the
 * command has run. Output parameters must be added before execution and read only afterwards
 * through GetBoolean or GetString, which turn SQL NULL into C# null.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace IxsaRen.Common
{
    internal static class Extensions
    {
        internal static void AddBoolean(this SqlCommand sqlCommand, string name)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Bit);

            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }


        /// <summary>
        /// Sends an input value; the non-null bool is stored boxed, so no NULL handling is needed
        /// here.
        /// </summary>
        internal static void AddBoolean(this SqlCommand sqlCommand, string name, bool value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.Bit);

            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value;

            sqlCommand.Parameters.Add(parameter);
        }


        internal static void AddString(this SqlCommand sqlCommand, string name, int size)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.VarChar, size);

            parameter.Direction = ParameterDirection.Output;

            sqlCommand.Parameters.Add(parameter);
        }


        /// <summary>
        /// The size is fixed on the parameter, so a value longer than size is not sized to fit
        /// automatically.
        /// </summary>
        internal static void AddString(this SqlCommand sqlCommand, string name, int size, string value)
        {
            SqlParameter parameter = new SqlParameter(name, SqlDbType.VarChar, size);

            parameter.Direction = ParameterDirection.Input;
            // A C# null becomes DBNull.Value so the parameter carries SQL NULL instead of being
            // left with no value.
            parameter.Value = value ?? (object)DBNull.Value;

            sqlCommand.Parameters.Add(parameter);
        }


        internal static SqlCommand CreateSqlCommand(this SqlConnection sqlConnection, string sqlStatement)
        {
            if (sqlConnection == null)
            {
                throw new ArgumentNullException("sqlConnection");
            }

            // Empty or whitespace-only text is rejected too, reported as ArgumentNullException.
            if (string.IsNullOrWhiteSpace(sqlStatement))
            {
                throw new ArgumentNullException("sqlStatement");
            }

            SqlCommand sqlCommand = sqlConnection.CreateCommand();

            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = sqlStatement;

            return sqlCommand;
        }


        /// <summary>
        /// Looks the parameter up by name, so it throws if none was added under that name; DBNull
        /// gives null, any other value is cast to bool.
        /// </summary>
        internal static bool? GetBoolean(this SqlCommand sqlCommand, string name)
        {
            if (sqlCommand.Parameters[name].Value == DBNull.Value)
            {
                return null;
            }
            else
            {
                return (bool?)sqlCommand.Parameters[name].Value;
            }
        }


        internal static string GetString(this SqlCommand sqlCommand, string name)
        {
            if (sqlCommand.Parameters[name].Value == DBNull.Value)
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
