/*
 * Keeps report records from the company database in an in-memory observable collection and keeps
 * it in step with the inserts, updates and deletes issued against the same tables. The constructor
 * sets the shared static connection objects, then blocks on an initial load. Later lookups
 * (GetReport, GetReportByName, GetReportBytes) search only that cached list and never query the
 * database. Writes go to the database first and touch the cache only when the command reports
 * affected rows. Deleting a report also removes dependent button and user-default rows and
 * re-points reports derived from it. Each command opens companyAccess.Connection only when it is
 * closed and does not close it afterwards.
 */
using IxsaRen.ReportIntegration.DexAssembly;
using IxsaRen.ReportIntegration.DxReporting;
using IxsaRen.ReportIntegration.DxReporting.Errors;
using IxsaRen.ReportIntegration.DxReporting.Models;
using IxsaRen.ReportIntegration.DxReporting.Utils;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ReportManager.Providers
{
    internal class ReportRepository : IReportRepository
    {
        /// <summary>
        /// Stays null when the table is empty at load time; ImportReport and GetReportList are the
        /// only members that handle the null case.
        /// </summary>
        private ObservableCollection<Report> reports;
        /// <summary>
        /// These fields are static, so each new repository replaces the builder and companyAccess
        /// seen by every other instance.
        /// </summary>
        private static SqlConnectionStringBuilder builder;
        private static DataAccess companyAccess;

        public ReportRepository()
        {
            builder = new SqlConnectionStringBuilder();
            Reports.GetConnectionString(builder);
            // Every query in this class runs on this object's connection.
            companyAccess = new DataAccess(UseDatabase.Company);

            // The load runs on a pool thread, but Wait blocks, so the constructor returns only
            // after the cache is filled or the failure has been logged.
            System.Threading.Tasks.Task.Run(() => LoadReports()).Wait();
        }

        private void LoadReports()
        {
            var reportsTable = new DataTable();
            reportsTable.TableName = "ReportsTable";

            try
            {
                using (var cmd = new SqlCommand(ReportSql.SelectAll, companyAccess.Connection))
                {
                    // The connection is shared, so it is opened only when closed and is left open
                    // for later commands.
                    if (cmd.Connection.State == ConnectionState.Closed)
                    {
                        cmd.Connection.Open();
                    }

                    reportsTable.Load(cmd.ExecuteReader());
                    // Column 0 becomes the primary key, so duplicate values in it make this line
                    // throw, and the load ends in the catch below.
                    reportsTable.PrimaryKey = new DataColumn[] { reportsTable.Columns[0] };
                }

                // With zero rows no collection is created and reports keeps its previous value,
                // which is null on the first load.
                if (reportsTable.Rows.Count > 0)
                {
                    // The collection is assigned before the loop, so a row that fails to convert
                    // ends the load and keeps the rows read so far in the cache.
                    reports = new ObservableCollection<Report>();
                    foreach (DataRow row in reportsTable.Rows)
                    {
                        Report att = new Report();
                        att.Id = row["zGuid"].ToString();
                        att.ReportName = row["zReportName"].ToString().Trim();
                        att.ReportDescription = row["zReportDescription"].ToString().Trim();

                        // The DDL columns are parsed from their text. A value of 1 maps to Base
                        // and any other number, e.g. 2 or 0, maps to Modified. A null column
                        // becomes empty text, which makes int.Parse throw.
                        if (int.Parse(row["zReportTypeDDL"].ToString()) == 1)
                        {
                            att.ReportType = ReportType.Base;
                        }
                        else
                        {
                            att.ReportType = ReportType.Modified;
                        }

                        // Same rule as the type column: 1 gives ProjectCost and anything else
                        // gives Company.
                        if (int.Parse(row["zReportOwnerDDL"].ToString()) == 1)
                        {
                            att.Owner = ReportOwner.ProjectCost;
                        }
                        else
                        {
                            att.Owner = ReportOwner.Company;
                        }

                        // Same rule again: 1 gives True and anything else gives False.
                        if (int.Parse(row["zWebEnabled"].ToString()) == 1)
                        {
                            att.IsWebEnabled = WebEnabled.True;
                        }
                        else
                        {
                            att.IsWebEnabled = WebEnabled.False;
                        }

                        att.OrigId = row["zOrigGuid"].ToString();
                        // Both dates go through text and Convert.ToDateTime, so they are parsed
                        // with the current culture.
                        att.DateCreated = Convert.ToDateTime(row["zCreatedDate"].ToString());
                        att.DateModified = Convert.ToDateTime(row["zDateModified"].ToString());

                        // The content bytes cached here are what GetReportBytes returns and what
                        // ImportReport and UpdateReport write back.
                        att.ReportContent = (byte[])row["zPicture"];
                        att.LastModifiedBy = row["zUserLastModified"].ToString().Trim();
                        reports.Add(att);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged, not rethrown, so neither the constructor nor GetReportList
                // sees load errors.
                LogErrors.LogException(e);
            }
        }

        /// <summary>
        /// Import reports
        /// </summary>
        /// <param name="newReport"></param>
        /// <returns></returns>
        public Report ImportReport(Report newReport)
        {
            // Exceptions from opening or executing are not caught here and reach the caller.
            using (SqlCommand cmd = new SqlCommand(ReportSql.ImportReport, companyAccess.Connection))
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                {
                    cmd.Connection.Open();
                }

                ProjectCostSqlParameters.GetSqlParameter(ParamNames.Guid, cmd).Value = newReport.Id;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.WebEnabled, cmd).Value = (int)newReport.IsWebEnabled;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportName, cmd).Value = newReport.ReportName;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportDescription, cmd).Value = newReport.ReportDescription;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportType, cmd).Value = (int)newReport.ReportType;
                // Owner is always written as Company, whatever newReport.Owner holds. The modifier
                // is Dex.UserId rather than newReport.LastModifiedBy, and no dates are sent from
                // the model.
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportOwner, cmd).Value = (int)ReportOwner.Company;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.UserLastModified, cmd).Value = Dex.UserId;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.OrigGuid, cmd).Value = newReport.OrigId;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportDefenition, cmd).Value = newReport.ReportContent;

                // Only a positive row count adds the instance to the cache. The caller gets the
                // same object back, or null when nothing was inserted.
                if (cmd.ExecuteNonQuery() > 0)
                {
                    if (reports == null)
                        reports = new ObservableCollection<Report>();
                    reports.Add(newReport);
                    return newReport;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets a single report by unique report id
        /// </summary>
        /// <param name="id">unique report id</param>
        /// <returns></returns>
        public Report GetReport(string id)
        {
            // Matches Id exactly and case-sensitively, and the first hit wins; returns null when
            // absent. Unlike GetReportBytes, "abc" does not find "ABC".
            return reports.FirstOrDefault(r => r.Id.Equals(id));
        }

        /// <summary>
        /// Gets a single report by unique report name
        /// </summary>
        /// <param name="name">unique report name</param>
        /// <returns></returns>
        public Report GetReportByName(string name)
        {
            // Names are compared exactly. When several cached reports share a name, the earliest
            // in the collection is returned, and UpdateReport moves updated reports to the end.
            return reports.FirstOrDefault(r => r.ReportName.Equals(name));
        }

        /// <summary>
        /// Uses the same parameter rules as ImportReport: the owner is forced to Company and the
        /// content bytes are rewritten on every update.
        /// </summary>
        public Report UpdateReport(Report report)
        {
            using (var cmd = new SqlCommand(ReportSql.UpdateReportAndBytes, companyAccess.Connection))
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                {
                    cmd.Connection.Open();
                }

                ProjectCostSqlParameters.GetSqlParameter(ParamNames.Guid, cmd).Value = report.Id;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.WebEnabled, cmd).Value = (int)report.IsWebEnabled;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportName, cmd).Value = report.ReportName;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportDescription, cmd).Value = report.ReportDescription;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportType, cmd).Value = (int)report.ReportType;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportOwner, cmd).Value = (int)ReportOwner.Company;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.UserLastModified, cmd).Value = Dex.UserId;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.OrigGuid, cmd).Value = report.OrigId;
                ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportDefenition, cmd).Value = report.ReportContent;

                if (cmd.ExecuteNonQuery() > 0)
                {
                    // Remove then Add puts the updated object last, and bound views receive a
                    // remove and an add notification. Remove relies on the collection's equality
                    // for Report.
                    reports.Remove(report);
                    reports.Add(report);

                    // Update target report name in User Defaults table
                    using (var innerCmd = new SqlCommand(@"UPDATE [dbo].[de00903] SET zReportName = @ReportName WHERE zGuid = @Guid", companyAccess.Connection))
                    {
                        if (innerCmd.Connection.State == ConnectionState.Closed)
                            innerCmd.Connection.Open();

                        ProjectCostSqlParameters.GetSqlParameter(ParamNames.Guid, innerCmd).Value = report.Id;
                        ProjectCostSqlParameters.GetSqlParameter(ParamNames.ReportName, innerCmd).Value = report.ReportName;

                        // The row count is ignored, so a report with no user-default rows still
                        // counts as updated.
                        innerCmd.ExecuteNonQuery();
                    }

                    return report;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the id on success and null when no row matched, e.g. for an unknown id.
        /// </summary>
        public string DeleteReport(string id)
        {
            using (var cmd = new SqlCommand(@"DELETE FROM [dbo].[de00901] WHERE zGuid = @Guid", companyAccess.Connection))
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                {
                    cmd.Connection.Open();
                }

                ProjectCostSqlParameters.GetSqlParameter(ParamNames.Guid, cmd).Value = id;

                if (cmd.ExecuteNonQuery() == 0)
                {
                    return null;
                }

                // Deletion was successful update all records that reference deleted report.
                System.Threading.Tasks.Task.Run(() => UpdateButtonsOnDelete(id)).Wait();
                // Each cleanup runs and is awaited in turn. An exception in either surfaces here
                // wrapped in an AggregateException, after the report row is already deleted.
                System.Threading.Tasks.Task.Run(() => UpdateChildrenOnDelete(id)).Wait();

                // Remove report from reports collection.
                reports.Remove(GetReport(id));

                return id;
            }
        }

        /// <summary>
        /// Returns the live collection, so changes made by the caller affect the cache. It reloads
        /// only while the collection is null, e.g. when the table was empty at construction.
        /// </summary>
        public ObservableCollection<Report> GetReportList()
        {
            // If reports have not been loaded fetch them from the db.
            if (reports == null)
                LoadReports();

            return reports;
        }

        /// <summary>
        /// Compares ids ignoring case and surrounding spaces, so " ab12 " matches "AB12". Returns
        /// the cached bytes rather than reading the database, and null when no id matches.
        /// </summary>
        public byte[] GetReportBytes(string id)
        {
            foreach (Report report in reports)
            {
                if (report.Id.ToUpper().Trim().Equals(id.ToUpper().Trim()))
                {
                    return report.ReportContent;
                }
            }
            return null;
        }

        /// <summary>
        /// The button delete must run before the user-defaults delete. Its subquery finds button
        /// ids through de00903 rows with this zGuid, and those rows would already be gone
        /// otherwise.
        /// </summary>
        private void UpdateButtonsOnDelete(string id)
        {
            // [de00905] BUTTONS: delete buttons that reference user defaults of the deleted report
            using (var cmd = new SqlCommand(@"DELETE FROM [dbo].[de00905] WHERE zReportButtonID IN (SELECT zReportButtonID FROM [dbo].[de00903] WHERE zGuid = @Guid)", companyAccess.Connection))
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();

                ProjectCostSqlParameters.GetSqlParameter(ParamNames.Guid, cmd).Value = id;

                cmd.ExecuteNonQuery();
            }

            // [de00903] USER DEFAULTS
            using (var cmd = new SqlCommand(@"DELETE FROM [dbo].[de00903] WHERE zGuid = @Guid", companyAccess.Connection))
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();

                ProjectCostSqlParameters.GetSqlParameter(ParamNames.Guid, cmd).Value = id;

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reports derived from the deleted one become their own origin (zOrigGuid = zGuid) with
        /// type 1, which LoadReports reads as Base, and get today's date. Only the database
        /// changes; cached Report objects keep their old OrigId and ReportType until the list is
        /// reloaded.
        /// </summary>
        private void UpdateChildrenOnDelete(string id)
        {
            // [de00901] REPORTS
            using (var cmd = new SqlCommand(@"UPDATE [dbo].[de00901] SET zOrigGuid = zGuid, zReportTypeDDL = 1, zDateModified = CONVERT(DATE, GETDATE()) WHERE zOrigGuid = @Guid", companyAccess.Connection))
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();

                ProjectCostSqlParameters.GetSqlParameter(ParamNames.Guid, cmd).Value = id;

                cmd.ExecuteNonQuery();
            }
        }
    }
}
