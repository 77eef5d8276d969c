using System;
using System.Data.SqlClient;
using IxsaRen.ReportIntegration.DexAssembly.Extensions;
using System.Runtime.CompilerServices;
using IxsaRen.ReportIntegration.DexAssembly;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    /// <summary>
    /// Writes exceptions to the error table in the system database through a stored procedure.
    /// </summary>
    internal static class LogErrors
    {
        internal static bool LogException(Exception exception)
        {
            // This method uses a try/catch that catches Exception since it would not be appropriate
            // for this method to throw an exception. This method is designed to be called by other methods
            // such as the ErrorOccurredBeforeFormIsLoaded event method, and that method needs the returned
            // value from this method, so that method need to be the one to decide how to allowed to
            // proceed after the error. If we would allowed an exception to be thrown the error would not
            // be communicated to the other method correctly.

            try
            {
                // Any failure here, including failure to connect, is caught below and reported as
                // false.
                using (var dataAccess = new DataAccess(UseDatabase.System))
                using (var command = dataAccess.CreateSqlCommand(@"exec [dbo].[deLogError] @DatabaseName, @UserID, @TableName, @KeyFieldValue1, @KeyFieldValue2, @Location, @Operation, @ErrorValue, @WindowName, @ErrorComment, @ErrorNumber out, @Success out;"))
                {
                    command.AddString("@DatabaseName", 30, Dex.CompanyDatabaseName);
                    command.AddString("@UserID", 15, Dex.UserId);
                    command.AddString("@TableName", 80, string.Empty);
                    // Both key fields always receive these fixed values.
                    command.AddString("@KeyFieldValue1", 80, "16.1.1");
                    command.AddString("@KeyFieldValue2", 80, "2019-04-03");
                    command.AddString("@Location", 80, string.Empty);
                    command.AddString("@Operation", 30, string.Empty);
                    command.AddShort("@ErrorValue", -1);
                    command.AddString("@WindowName", 80, "DexAssembly");
                    // Cut to 5000 characters to fit the comment parameter.
                    command.AddText("@ErrorComment", exception.ToString().Truncate(5000));
                    command.AddShort("@ErrorNumber");
                    command.AddBoolean("@Success");
                    command.ExecuteNonQuery();
                    command.GetShort("@ErrorNumber");
                    bool? success = command.GetBoolean("@Success");
                    // A null or false output counts as a failed log.
                    return success == true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
