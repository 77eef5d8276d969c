/*
 * Records an error for a location. The exception, message and user id are optional.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Services
{
    public interface IErrorService
    {
        void LogToSql(string location, Exception e = null, string message = null, string userId = null);
    }
}
