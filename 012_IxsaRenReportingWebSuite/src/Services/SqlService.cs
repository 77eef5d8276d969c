using System.IO;
using Dapper;
using Microsoft.Extensions.FileProviders;
using IxsaRen.Reporting.WebSuite.Shared;

namespace IxsaRen.Reporting.WebSuite.Services
{
    /// <summary>
    /// Reads the SQL scripts embedded under Sql\ and names the parameters they take.
    /// </summary>
    public class SqlService : ISqlService
    {
        private readonly IFileProvider files;

        public SqlService(IFileProvider files)
        {
            this.files = files;
        }

        public DynamicParameters CreateSqlParameter(DynamicParameters parameters, SqlParam paramType, object paramValue)
        {
            parameters.Add(GetParameterName(paramType), paramValue);
            return parameters;
        }

        public string GetSql(string filename)
        {
            // Callers name the scripts with Windows separators; the embedded manifest uses '/'.
            var file = files.GetFileInfo(filename.Replace('\\', '/'));
            if (!file.Exists) throw new FileNotFoundException("SQL script not found.", filename);

            using (var reader = new StreamReader(file.CreateReadStream()))
            {
                return reader.ReadToEnd();
            }
        }

        private static string GetParameterName(SqlParam paramType)
        {
            switch (paramType)
            {
                case SqlParam.Username: return "@UserID";
                case SqlParam.WindowsID: return "@WindowsID";
                case SqlParam.DefaultType: return "@DefaultType";
                case SqlParam.DefaultValue: return "@DefaultValue";
                default: return "@" + paramType;
            }
        }
    }
}
