/*
 * Adds a typed value to a Dapper DynamicParameters set and returns the set, and returns SQL text
 * chosen by file name.
 */
using Dapper;
using IxsaRen.ProjectCost.WebSuite.Reporting.Shared;
using System.Data.SqlClient;
using System.Transactions;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Services
{
    public interface ISqlService
    {
        DynamicParameters CreateSqlParameter(DynamicParameters parameters, SqlParam paramType, object paramValue);
        string GetSql(string filename);
    }
}
