/*
 * Builds a connection string. With no arguments it targets the Reporting database type and no
 * active company.
 */
using Microsoft.Win32;
using IxsaRen.ProjectCost.WebSuite.Reporting.Shared;
using System.Data.OleDb;
using System.Security.Cryptography;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Services
{
    public interface IConnectionService
    {
        string GetConnectionString(DatabaseType dbType = DatabaseType.Reporting, string activeCompany = null);
    }
}
