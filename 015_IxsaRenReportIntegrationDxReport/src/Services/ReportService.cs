/*
 * Loads report layouts stored as binary in table de00901 and points the SQL data sources they use,
 * subreport sources included, at one database built from the host application's connection string.
 * GetDbReportById and GetDbReportByName build a parameterized query and pass it to GetReport,
 * which runs it, loads the layout and hands it to ConfigureReport. GetConnParams is the one place
 * that reads server, database and credentials. Data sources receive them up front and again
 * through their ConfigureDataConnection handler. Two hidden report parameters, UserName and
 * Company, are filled from the current session when added and again before parameters are shown.
 */
namespace IxsaRen.ReportIntegration.DxReporting.Services
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using DevExpress.DataAccess.ConnectionParameters;
    using DevExpress.DataAccess.Sql;
    using DevExpress.Xpf.Reports.UserDesigner;
    using DevExpress.XtraReports.UI;
    using Errors;
    using IxsaRen.ReportIntegration.DexAssembly;
    using Utils;

    internal class ReportService
    {
        internal static string REPORT_DATA_SOURCE_NAME = "GP_DATA_SOURCE";
        internal static string REPORT_CONNECTION_NAME = "GP_CONNECTION";

        /// <summary>
        /// Returns null both when no row matches the id and when anything fails, logging the
        /// failure first, so callers cannot tell the two cases apart.
        /// </summary>
        internal static XtraReport GetDbReportById(string id)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("SELECT zPicture FROM [dbo].[de00901] WHERE zGuid = @Guid");
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.Guid, cmd).Value = id;
                return ReportService.GetReport(cmd);
            }
            catch (Exception ex)
            {
                Errors.LogErrors.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Works like GetDbReportById but is keyed on zReportName, passed as a Char(30) parameter.
        /// </summary>
        internal static XtraReport GetDbReportByName(string name)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("SELECT zPicture FROM [dbo].[de00901] WHERE zReportName = @ReportName");
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportName, cmd).Value = name;
                return ReportService.GetReport(cmd);
            }
            catch (Exception ex)
            {
                Errors.LogErrors.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Adds hidden UserName and Company parameters holding their current values and returns the
        /// same report instance it was given.
        /// </summary>
        internal static XtraReport AddParameters(XtraReport report)
        {
            report.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter() { Name = "UserName", Type = typeof(string), Visible = false, Value = GetPcUserID() });
            report.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter() { Name = "Company", Type = typeof(string), Visible = false, Value = Dex.CompanyName });
            return report;
        }

        /// <summary>
        /// Every subreport whose source is a SqlDataSource is pointed at the shared connection
        /// first, then the main report's own source. Each call attaches the handlers again, so
        /// calling it twice on one report runs them twice. If the main DataSource is not a
        /// SqlDataSource, the cast yields null and the exception is logged. The report then comes
        /// back with its subreports and parameter handler already set up.
        /// </summary>
        internal static XtraReport ConfigureReport(ref XtraReport report)
        {
            try
            {
                foreach (XRControl control in report.AllControls<XRControl>())
                {
                    if (control is XRSubreport)
                    {
                        XRSubreport xrSb = (control as XRSubreport);
                        if (xrSb.ReportSource != null && xrSb.ReportSource.DataSource is SqlDataSource)
                        {
                            (xrSb.ReportSource.DataSource as SqlDataSource).ConnectionParameters = GetConnParams();
                            (xrSb.ReportSource.DataSource as SqlDataSource).ConnectionName = ReportService.REPORT_CONNECTION_NAME;
                            (xrSb.ReportSource.DataSource as SqlDataSource).ValidateCustomSqlQuery += new DevExpress.DataAccess.ValidateCustomSqlQueryEventHandler(Report_ValidateCustomSqlQuery);
                            (xrSb.ReportSource.DataSource as SqlDataSource).ConfigureDataConnection += new DevExpress.DataAccess.Sql.ConfigureDataConnectionEventHandler(Report_ConfigureDataConnection);
                        }
                    }
                }

                report.ParametersRequestBeforeShow += new EventHandler<DevExpress.XtraReports.Parameters.ParametersRequestEventArgs>(Report_ParametersRequestBeforeShow);
                (report.DataSource as SqlDataSource).ConnectionParameters = GetConnParams();
                (report.DataSource as SqlDataSource).ConnectionName = ReportService.REPORT_CONNECTION_NAME;
                (report.DataSource as SqlDataSource).ValidateCustomSqlQuery += new DevExpress.DataAccess.ValidateCustomSqlQueryEventHandler(Report_ValidateCustomSqlQuery);
                (report.DataSource as SqlDataSource).ConfigureDataConnection += new DevExpress.DataAccess.Sql.ConfigureDataConnectionEventHandler(Report_ConfigureDataConnection);
                return report;
            }
            catch (Exception ex)
            {
                Errors.LogErrors.LogException(ex);
                return report;
            }

        }

        /// <summary>
        /// Does for one data source what ConfigureReport does for each of a report's sources and
        /// returns the same instance. On failure it logs and returns ds configured as far as it
        /// got.
        /// </summary>
        private static SqlDataSource ConfigureSqlDataSource(ref SqlDataSource ds)
        {
            try
            {

                ds.ConnectionParameters = GetConnParams();
                ds.ConnectionName = ReportService.REPORT_CONNECTION_NAME;
                ds.ValidateCustomSqlQuery += new DevExpress.DataAccess.ValidateCustomSqlQueryEventHandler(Report_ValidateCustomSqlQuery);
                ds.ConfigureDataConnection += new DevExpress.DataAccess.Sql.ConfigureDataConnectionEventHandler(Report_ConfigureDataConnection);
                return ds;
            }
            catch (Exception ex)
            {
                Errors.LogErrors.LogException(ex);
                return ds;
            }
        }

        /// <summary>
        /// One parameters object is built and captured by the handler, so every connection this
        /// source opens uses the values read at creation. Report_ConfigureDataConnection, by
        /// contrast, reads the connection string anew each time.
        /// </summary>
        internal static SqlDataSource GetSqlDataSource()
        {
            MsSqlConnectionParameters msSqlParams = GetConnParams();
            var sqlDs = new SqlDataSource(REPORT_CONNECTION_NAME, msSqlParams);
            sqlDs.ConnectionParameters = msSqlParams;
            sqlDs.ConnectionName = REPORT_CONNECTION_NAME;
            sqlDs.ValidateCustomSqlQuery += new DevExpress.DataAccess.ValidateCustomSqlQueryEventHandler(Report_ValidateCustomSqlQuery);
            sqlDs.ConfigureDataConnection += (s, e) =>
            {
                e.ConnectionParameters = msSqlParams;
            };
            return sqlDs;
        }

        /// <summary>
        /// Copies server, database, user id and password out of the host connection string and
        /// always selects SQL Server authentication. If reading fails, the error is logged and the
        /// object comes back holding only the fields set before the failure.
        /// </summary>
        internal static MsSqlConnectionParameters GetConnParams()
        {
            var msSqlParams = new MsSqlConnectionParameters();
            try
            {
                SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();
                IxsaRen.ReportIntegration.DexAssembly.Reports.GetConnectionString(sqlBuilder);
                msSqlParams.ServerName = sqlBuilder.DataSource;
                msSqlParams.DatabaseName = sqlBuilder.InitialCatalog;
                msSqlParams.UserName = sqlBuilder.UserID;
                msSqlParams.Password = sqlBuilder.Password;
                msSqlParams.AuthorizationType = MsSqlAuthorizationType.SqlServer;
            }
            catch (Exception ex)
            {
                Errors.LogErrors.LogException(ex);
            }
            return msSqlParams;
        }

        /// <summary>
        /// Maps the host user id to the zUserID value in de00400. With no matching row,
        /// ExecuteScalar gives null and the host id itself is returned, or an empty string if that
        /// is null too. A NULL zUserID cannot be cast to string, so it lands in the catch and also
        /// yields an empty string.
        /// </summary>
        internal static string GetPcUserID()
        {
            try
            {
                string retval = null;
                SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();
                IxsaRen.ReportIntegration.DexAssembly.Reports.GetConnectionString(sqlBuilder);


                // The SqlConnection made here is wrapped in its own using, and so is the command.
                using (SqlConnection con = new SqlConnection(sqlBuilder.ConnectionString))
                using (SqlCommand cmd = new SqlCommand("SELECT zUserID FROM [dbo].[de00400] WHERE zGPUserID = @UserID", con))
                {
                    if (cmd.Connection.State == ConnectionState.Closed)
                    {
                        cmd.Connection.Open();
                    }
                    ProjectCostSqlParameters.GetSqlParameter(ParamNames.UserID, cmd).Value = IxsaRen.ReportIntegration.DexAssembly.Dex.UserId;
                    retval = (string)cmd.ExecuteScalar();
                }

                if (retval != null)
                {
                    return retval;
                }
                else
                {
                    return IxsaRen.ReportIntegration.DexAssembly.Dex.UserId ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                Errors.LogErrors.LogException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs the query on a fresh connection and takes the first column of the first row as the
        /// layout bytes. The using block disposes cmd, so a command passed in cannot be reused
        /// afterwards. No row gives null; a NULL column value fails the cast, and the exception
        /// reaches the calling method's catch.
        /// </summary>
        private static XtraReport GetReport(SqlCommand cmd)
        {
            XtraReport report = new XtraReport();
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();
            IxsaRen.ReportIntegration.DexAssembly.Reports.GetConnectionString(sqlBuilder);

            using (SqlConnection con = new SqlConnection(sqlBuilder.ConnectionString))
            {
                con.Open();
                using (cmd)
                {
                    cmd.Connection = con;
                    byte[] reportObjBytes = (byte[])cmd.ExecuteScalar();
                    if (reportObjBytes != null)
                    {
                        Stream layoutStream = new MemoryStream(reportObjBytes);
                        report.LoadLayout(layoutStream);
                        ConfigureReport(ref report);
                        return report;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }
        /// <summary>
        /// Refreshes the two hidden parameters by name just before the parameter panel shows. A
        /// layout saved with blanked values, as ReportStorage.Save leaves them, still gets the
        /// current user and company; any other parameter is left as it is.
        /// </summary>
        internal static void Report_ParametersRequestBeforeShow(object sender, DevExpress.XtraReports.Parameters.ParametersRequestEventArgs e)
        {
            foreach (DevExpress.XtraReports.Parameters.ParameterInfo param in e.ParametersInformation)
            {
                switch (param.Parameter.Name)
                {
                    case "UserName":
                        param.Parameter.Value = GetPcUserID();
                        break;
                    case "Company":
                        param.Parameter.Value = Dex.CompanyName;
                        break;
                    default:
                        break;
                }
            }
        }

        internal static void Report_ValidateCustomSqlQuery(object sender, DevExpress.DataAccess.ValidateCustomSqlQueryEventArgs e)
        {
            // e.Valid keeps the result of the built-in validation, which only accepts SELECT queries.
        }
        /// <summary>
        /// Hands out a freshly built parameter set for every connection, so a change in the host
        /// connection string takes effect at the next connect.
        /// </summary>
        internal static void Report_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = ReportService.GetConnParams();
        }
    }
}
