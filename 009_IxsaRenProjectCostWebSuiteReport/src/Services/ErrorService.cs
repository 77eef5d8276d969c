using System;
using System.Data.SqlClient;
using Dapper;
using Microsoft.Extensions.Logging;
using IxsaRen.ProjectCost.WebSuite.Reporting.Shared;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Services
{
    /// <summary>
    /// Writes an error to the error log of the system database (Sql\LogError.sql), with the
    /// product and its version.
    /// </summary>
    public class ErrorService : IErrorService
    {
        private readonly IConnectionService connection;
        private readonly ISqlService sqlService;
        private readonly ILogger<ErrorService> logger;

        public ErrorService(IConnectionService connection, ISqlService sqlService, ILogger<ErrorService> logger)
        {
            this.connection = connection;
            this.sqlService = sqlService;
            this.logger = logger;
        }

        public void LogToSql(string location, Exception e = null, string message = null, string userId = null)
        {
            try
            {
                using (var cn = new SqlConnection(connection.GetConnectionString(DatabaseType.ProjectCost)))
                {
                    var parameters = new DynamicParameters();
                    sqlService.CreateSqlParameter(parameters, SqlParam.ErrorCategory, location);
                    sqlService.CreateSqlParameter(parameters, SqlParam.ErrorValue, e?.HResult ?? 0);
                    sqlService.CreateSqlParameter(parameters, SqlParam.ErrorMessage, message ?? e?.ToString());
                    sqlService.CreateSqlParameter(parameters, SqlParam.ProductName, AssemblyVersionInfoBase.Product);
                    sqlService.CreateSqlParameter(parameters, SqlParam.AssemblyFileVersion, AssemblyVersionInfoBase.FileVersion);
                    sqlService.CreateSqlParameter(parameters, SqlParam.AssemblyProductVersion, AssemblyVersionInfoBase.ProductVersion);
                    sqlService.CreateSqlParameter(parameters, SqlParam.UserID, userId);
                    cn.Execute(sqlService.GetSql("Sql\\LogError.sql"), parameters);
                }
            }
            catch (Exception logFailure)
            {
                // The log itself is out of reach (often the same database failure being logged):
                // the error goes to the app's logger, and the caller goes on with its own error.
                logger.LogError(e, "{Location}: {Message} (not logged to SQL: {Reason})", location, message ?? e?.Message, logFailure.Message);
            }
        }
    }
}
