/*
 * Fluent helpers that add typed SqlParameters to a SqlCommand and read output values back. Each
 * Add method creates one parameter, sets its SQL type and direction, appends it and returns the
 * same command so calls can be chained. Overloads without a value make Output parameters and those
 * with a value make Input parameters. The Get methods look up a parameter by name after execution
 * and turn DBNull into null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions {
  [DebuggerStepThrough]
  internal static class SqlCommandExtensions {
    /// <summary>
    /// The parameter starts with no value. The database fills Value when the command runs, and
    /// GetBigInt then reads it.
    /// </summary>
    internal static SqlCommand AddBigInt(this SqlCommand sqlCommand, string name) {
      var param = new SqlParameter(name, SqlDbType.BigInt);
      param.Direction = ParameterDirection.Output;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    /// <summary>
    /// The long is boxed into Value as is. The parameter's declared type stays BigInt whatever the
    /// value.
    /// </summary>
    internal static SqlCommand AddBigInt(this SqlCommand sqlCommand, string name, long value) {
      var param = new SqlParameter(name, SqlDbType.BigInt);
      param.Direction = ParameterDirection.Input;
      param.Value = value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    /// <summary>
    /// SQL bit maps to bool, so GetBoolean reads the result after execution.
    /// </summary>
    internal static SqlCommand AddBoolean(this SqlCommand sqlCommand, string name) {
      var param = new SqlParameter(name, SqlDbType.Bit);
      param.Direction = ParameterDirection.Output;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddBoolean(this SqlCommand sqlCommand, string name, bool value) {
      var param = new SqlParameter(name, SqlDbType.Bit);
      param.Direction = ParameterDirection.Input;
      param.Value = value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    /// <summary>
    /// SqlDbType.DateTime is the SQL datetime type, which has a narrower range than .NET DateTime,
    /// so DateTime.MinValue cannot be stored as such.
    /// </summary>
    internal static SqlCommand AddDateTime(this SqlCommand sqlCommand, string name) {
      var param = new SqlParameter(name, SqlDbType.DateTime);
      param.Direction = ParameterDirection.Output;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddDateTime(this SqlCommand sqlCommand, string name, DateTime value) {
      var param = new SqlParameter(name, SqlDbType.DateTime);
      param.Direction = ParameterDirection.Input;
      param.Value = value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    /// <summary>
    /// This overload throws ArgumentNullException for a null command before it builds anything.
    /// </summary>
    internal static SqlCommand AddDateTime(this SqlCommand sqlCommand, string name, DateTime? value) {
      if (sqlCommand == null)
        throw new System.ArgumentNullException("sqlCommand");
      var param = new SqlParameter(name, SqlDbType.DateTime);
      param.Direction = ParameterDirection.Input;
      // A null date is sent as DBNull, which is SQL NULL. The cast to object lets both branches
      // share one type.
      param.Value = value.HasValue ? (object)value.GetValueOrDefault() : DBNull.Value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddDecimal(this SqlCommand sqlCommand, string name) {
      var param = new SqlParameter(name, SqlDbType.Decimal);
      // Precision 19 with scale 5 leaves 14 digits before the point, up to 99999999999999.99999.
      param.Precision = 19;
      param.Scale = 5;
      param.Direction = ParameterDirection.Output;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddDecimal(this SqlCommand sqlCommand, string name, decimal value) {
      var param = new SqlParameter(name, SqlDbType.Decimal);
      param.Precision = 19;
      param.Scale = 5;
      param.Direction = ParameterDirection.Input;
      param.Value = value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddDecimal(this SqlCommand sqlCommand, string name, decimal? value) {
      if (sqlCommand == null)
        throw new System.ArgumentNullException("sqlCommand");
      var param = new SqlParameter(name, SqlDbType.Decimal);
      param.Precision = 19;
      param.Scale = 5;
      param.Direction = ParameterDirection.Input;
      // Null is sent as DBNull, with the same precision and scale as the non-nullable overload.
      param.Value = value.HasValue ? (object)value.GetValueOrDefault() : DBNull.Value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddDecimal7(this SqlCommand sqlCommand, string name) {
      var param = new SqlParameter(name, SqlDbType.Decimal);
      param.Precision = 19;
      // Scale 7 trades two integer digits for two decimal places, leaving 12 digits before the
      // point.
      param.Scale = 7;
      param.Direction = ParameterDirection.Output;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddDecimal7(this SqlCommand sqlCommand, string name, decimal value) {
      var param = new SqlParameter(name, SqlDbType.Decimal);
      param.Precision = 19;
      param.Scale = 7;
      param.Direction = ParameterDirection.Input;
      param.Value = value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddImage(this SqlCommand sqlCommand, string name) {
      // SqlDbType.Image is a variable-length binary type, and its output value is read from
      // Parameters directly because there is no matching Get method.
      var param = new SqlParameter(name, SqlDbType.Image);
      param.Direction = ParameterDirection.Output;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddImage(this SqlCommand sqlCommand, string name, byte[] image) {
      var param = new SqlParameter(name, SqlDbType.Image);
      param.Direction = ParameterDirection.Input;
      param.Value = image;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddInt(this SqlCommand sqlCommand, string name) {
      var param = new SqlParameter(name, SqlDbType.Int);
      param.Direction = ParameterDirection.Output;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddInt(this SqlCommand sqlCommand, string name, int value) {
      var param = new SqlParameter(name, SqlDbType.Int);
      param.Direction = ParameterDirection.Input;
      param.Value = value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddShort(this SqlCommand sqlCommand, string name) {
      var param = new SqlParameter(name, SqlDbType.SmallInt);
      param.Direction = ParameterDirection.Output;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddShort(this SqlCommand sqlCommand, string name, short value) {
      var param = new SqlParameter(name, SqlDbType.SmallInt);
      param.Direction = ParameterDirection.Input;
      param.Value = value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddString(this SqlCommand sqlCommand, string name, int size) {
      // The size limits the VarChar length and also bounds the value returned through this output
      // parameter.
      var param = new SqlParameter(name, SqlDbType.VarChar, size);
      param.Direction = ParameterDirection.Output;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static SqlCommand AddString(this SqlCommand sqlCommand, string name, int size, string value) {
      var param = new SqlParameter(name, SqlDbType.VarChar, size);
      param.Direction = ParameterDirection.Input;
      // Null is sent as DBNull, which is SQL NULL. The cast to object lets both branches share one
      // type.
      param.Value = value == null ? (object)DBNull.Value : value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }
    
    internal static SqlCommand AddString(this SqlCommand sqlCommand, string name, string value) {
      // Without a size, the parameter takes its size from the value.
      var param = new SqlParameter(name, SqlDbType.VarChar);
      param.Direction = ParameterDirection.Input;
      // Null is mapped to DBNull here as well.
      param.Value = value == null ? (object)DBNull.Value : value;
      sqlCommand.Parameters.Add(param);
      return sqlCommand;
    }

    internal static long? GetBigInt(this SqlCommand sqlCommand, string name) {
      // Parameters[name] throws when no parameter has that name. DBNull, meaning SQL NULL, becomes
      // a null long.
      if (sqlCommand.Parameters[name].Value == DBNull.Value)
        return null;
      // The unboxing cast needs a boxed long and throws InvalidCastException for any other boxed
      // type, such as int.
      return (long?)sqlCommand.Parameters[name].Value;
    }

    internal static bool? GetBoolean(this SqlCommand sqlCommand, string name) {
      if (sqlCommand.Parameters[name].Value == DBNull.Value)
        return null;
      // Needs a boxed bool, which a bit output gives.
      return (bool?)sqlCommand.Parameters[name].Value;
    }

    internal static DateTime? GetDateTime(this SqlCommand sqlCommand, string name) {
      if (sqlCommand.Parameters[name].Value == DBNull.Value)
        return null;
      // Needs a boxed DateTime, which a datetime output gives.
      return (DateTime?)sqlCommand.Parameters[name].Value;
    }

    internal static decimal? GetDecimal(this SqlCommand sqlCommand, string name) {
      if (sqlCommand.Parameters[name].Value == DBNull.Value)
        return null;
      // Needs a boxed decimal. The scale is the one set when the parameter was added.
      return (decimal?)sqlCommand.Parameters[name].Value;
    }

    internal static int? GetInt(this SqlCommand sqlCommand, string name) {
      if (sqlCommand.Parameters[name].Value == DBNull.Value)
        return null;
      // Needs a boxed int, so a SmallInt or BigInt output read through this method throws.
      return (int?)sqlCommand.Parameters[name].Value;
    }

    internal static short? GetShort(this SqlCommand sqlCommand, string name) {
      if (sqlCommand.Parameters[name].Value == DBNull.Value)
        return null;
      // Needs a boxed short, which matches the SmallInt outputs added by AddShort.
      return (short?)sqlCommand.Parameters[name].Value;
    }

    internal static string GetString(this SqlCommand sqlCommand, string name) {
      if (sqlCommand.Parameters[name].Value == DBNull.Value)
        return null;
      // A string value is returned as is, and any value that is not a string throws
      // InvalidCastException.
      return (string)sqlCommand.Parameters[name].Value;
    }
  }
}
