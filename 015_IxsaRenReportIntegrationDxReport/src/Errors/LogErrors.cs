/*
 * Records an exception through the stored procedure deLogError on the system database and reports
 * whether it succeeded. The connection comes from DataAccess, and the company database and user
 * come from Dex. Only the exception text and a fixed window name vary per call. The other key and
 * location fields are sent empty.
 */
using Microsoft.Win32;
using IxsaRen.ReportIntegration.DexAssembly;
using IxsaRen.ReportIntegration.DexAssembly.Extensions;
using System;

namespace IxsaRen.ReportIntegration.DxReporting.Errors
{
    internal static class LogErrors
    {
        internal static bool LogException(Exception exception)
        {
            try
            {
                bool? success = false;

                using (DataAccess dataAccess = new DataAccess(UseDatabase.System))
                {
                    using (var command = dataAccess.CreateSqlCommand("exec [dbo].[deLogError] @DatabaseName, @UserID, @TableName, @KeyFieldValue1, @KeyFieldValue2, @Location, @Operation, @ErrorValue, @WindowName, @ErrorComment, @ErrorNumber out, @Success out;"))
                    {
                        command.AddString("@DatabaseName", 30, Dex.CompanyDatabaseName);
                        command.AddString("@UserID", 15, Dex.UserId);
                        command.AddString("@TableName", 80, String.Empty);
                        command.AddString("@KeyFieldValue1", 80, String.Empty);
                        command.AddString("@KeyFieldValue2", 80, String.Empty);
                        command.AddString("@Location", 80, String.Empty);
                        command.AddString("@Operation", 30, String.Empty);
                        command.AddShort("@ErrorValue", -1);
                        command.AddString("@WindowName", 80, "DevExpress Reporting for Microsoft Dynamics GP");
                        // The full ToString text, including the stack trace, is passed through
                        // Truncate(5000) before being sent as @ErrorComment.
                        command.AddText("@ErrorComment", exception.ToString().Truncate(5000));
                        // @ErrorNumber and @Success are added without values because they are
                        // output parameters of the procedure; their values are read back only
                        // after ExecuteNonQuery.
                        command.AddShort("@ErrorNumber");
                        command.AddBoolean("@Success");
                        command.ExecuteNonQuery();
                        command.GetShort("@ErrorNumber");
                        success = command.GetBoolean("@Success");
                    }
                }
                return (success == true);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
