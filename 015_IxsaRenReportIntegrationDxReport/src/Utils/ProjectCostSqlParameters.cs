/*
 * Adds a typed parameter for one of the known ParamNames to a SqlCommand and returns it, so
 * callers set only the value; the name, SQL type and size come from here.
 */
namespace IxsaRen.ReportIntegration.DxReporting.Utils
{
    using System;
    using System.Data;
    using System.Data.SqlClient;

    internal class ProjectCostSqlParameters
    {
        /// <summary>
        /// Each call adds a new entry to cmd.Parameters, so call it once per name per command; a
        /// second call with the same name leaves two parameters of that name. An enum value without
        /// a case adds nothing and returns null, so a caller's .Value assignment then throws
        /// NullReferenceException.
        /// </summary>
        internal static SqlParameter GetSqlParameter(ParamNames paramName, SqlCommand cmd)
        {
            SqlParameter param = null;
            switch (paramName)
            {
                case ParamNames.Guid:
                    // Char(36) fits a GUID in its hyphenated text form: 32 hex digits plus four
                    // hyphens.
                    param = cmd.Parameters.Add("@Guid", SqlDbType.Char);
                    param.Size = 36;
                    break;
                case ParamNames.WebEnabled:
                    param = cmd.Parameters.Add("@WebEnabled", SqlDbType.SmallInt);
                    break;
                case ParamNames.ReportName:
                    param = cmd.Parameters.Add("@ReportName", SqlDbType.Char);
                    param.Size = 30;
                    break;
                case ParamNames.ReportDescription:
                    param = cmd.Parameters.Add("@ReportDescription", SqlDbType.Char);
                    param.Size = 60;
                    break;
                case ParamNames.ReportType:
                    param = cmd.Parameters.Add("@ReportType", SqlDbType.SmallInt);
                    break;
                case ParamNames.ReportOwner:
                    param = cmd.Parameters.Add("@ReportOwner", SqlDbType.SmallInt);
                    break;
                case ParamNames.ReportDefenition:
                    param = cmd.Parameters.Add("@ReportDefenition", SqlDbType.VarBinary);
                    // A size of -1 makes the parameter varbinary(max), so a layout of any length
                    // fits.
                    param.Size = -1;
                    break;
                case ParamNames.OrigGuid:
                    param = cmd.Parameters.Add("@OrigGuid", SqlDbType.Char);
                    param.Size = 36;
                    break;
                case ParamNames.UserLastModified:
                    param = cmd.Parameters.Add("@UserLastModified", SqlDbType.Char);
                    param.Size = 15;
                    break;
                case ParamNames.DateCreated:
                    param = cmd.Parameters.Add("@DateCreated", SqlDbType.DateTime);
                    break;
                case ParamNames.DateModified:
                    // DateModified adds a parameter named "@DateModified", so one command can
                    // hold both date parameters.
                    param = cmd.Parameters.Add("@DateModified", SqlDbType.DateTime);
                    break;
                case ParamNames.UserID:
                    param = cmd.Parameters.Add("@UserID", SqlDbType.Char);
                    param.Size = 15;
                    break;
                case ParamNames.UserDefaultType:
                    // The parameter name differs from the enum name here: UserDefaultType adds
                    // "@DefaultType" and UserDefaultValue adds "@DefaultValue".
                    param = cmd.Parameters.Add("@DefaultType", SqlDbType.Char);
                    param.Size = 201;
                    break;
                case ParamNames.UserDefaultValue:
                    param = cmd.Parameters.Add("@DefaultValue", SqlDbType.Char);
                    param.Size = 255;
                    break;
                default:
                    break;
            }
            return param;
        }
    }
}
