/*
 * Returns a connection string for a database type, by default Main with no active company.
 */
using Microsoft.Extensions.Configuration;
using IxsaRen.Reporting.WebSuite.Shared;

namespace IxsaRen.Reporting.WebSuite.Services
{
    public interface IConnectionService
    {
        string GetConnectionString(DatabaseType dbType = DatabaseType.Main, string activeCompany = null);
    }

}
