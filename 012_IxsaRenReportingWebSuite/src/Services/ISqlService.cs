/*
 * Takes Dapper parameters plus a SqlParam kind and value and returns DynamicParameters, and
 * returns SQL text looked up by file name.
 */
using Dapper;
using IxsaRen.Reporting.WebSuite.DTO;
using IxsaRen.Reporting.WebSuite.Shared;

namespace IxsaRen.Reporting.WebSuite.Services
{
    public interface ISqlService
    {
        DynamicParameters CreateSqlParameter(DynamicParameters parameters, SqlParam paramType, object paramValue);

        string GetSql(string filename);
    }

}
