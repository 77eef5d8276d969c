/*
 * Records an error to SQL under a location name; the exception, message and user ID are optional
 * and default to null.
 */
using Dapper;
using Microsoft.Extensions.Configuration;
using IxsaRen.Reporting.WebSuite.DTO;
using IxsaRen.Reporting.WebSuite.Shared;
using System;

namespace IxsaRen.Reporting.WebSuite.Services
{
    public interface IErrorService
    {
        void LogToSql(string location,
                        Exception e = null,
                        string message = null,
                        string userId = null);
    }

}
