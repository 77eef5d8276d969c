/*
 * Gathers one user's week of project-task time summaries across several companies, and writes
 * statement, submission and time transactions for the context's company. The week summary opens
 * one data access to list the user's companies. It keeps only those found in the login user's
 * company list whose registration is active and version-compatible. It then opens a separate data
 * access per kept company, in company-name order, and folds each company's reader rows into
 * project-task entries holding day records. Each save method uses one command for the whole batch
 * and counts the items whose execution reported affected rows, while the defaults save reads
 * output parameters and throws when they signal failure.
 */
using IxsaRen.Common;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CountResponse = IxsaRen.ProjectCost.WebSuite.DataContracts.V2.CountResponse;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
    using Sql = IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql;

    public partial class TimeExpenseModel
    {
        /// <summary>
        /// Returns only companies that yielded at least one row. Companies are added in ascending
        /// name order, and each company's entries and days follow the reader's row order.
        /// </summary>
        public static async Task<GetWeekSummaryAllCompaniesResponse> GetWeekSummaryAllCompaniesAsync(DateTime startDate,
            DataAccessContext context)
        {
            // Keyed by company id with the name as value. Dictionary.Add throws ArgumentException
            // if the same CompanyID is added twice.
            var userCompanies = new Dictionary<string, string>();
            var companies = new WeekSummaryCompanyCollection();

            //  get a list of companies this person has access to
            using (var dataAccess = await DataAccess.CreateAsync(context, true)
                .ConfigureAwait(false))
            using (var sqlCommand =
                dataAccess.CreateSqlCommand(Web.Sql.GetUserCompanies))
            {
                // Company list lookup filters on the context's user id, passed as a string
                // parameter of length 15.
                sqlCommand.AddString("@UserID", 15, context.UserId);

                //  load with data
                using (var sqlDataReader = await sqlCommand.ExecuteReaderAsync()
                    .ConfigureAwait(false))
                    while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                    {
                        var companyId = sqlDataReader.GetString("CompanyID");
                        var companyName = sqlDataReader.GetString("CompanyName");
                        var productVersion = new Version(sqlDataReader.GetString("ProductVersion"));

                        //  make sure this user is allowed based on the loginuser row
                        if (dataAccess.LoginUser.Companies.FirstOrDefault(c => c.CompanyId == companyId) != null)
                        {
                            //  make sure this version matches
                            var r = await Registration.CreateAsync(companyId).ConfigureAwait(false);

                            // Only major and minor are compared. For example, product version
                            // 5.2.3 against registered 5.2.0 is kept, while 5.3.0 against 5.2.0 is
                            // skipped. Unregistered companies are skipped whatever their version.
                            if (r.IsRegistered && productVersion.Major == r.Version.Major &&
                                productVersion.Minor == r.Version.Minor)
                                userCompanies.Add(companyId, companyName);
                        }
                    }
            }

            //  now that we know which company search, actually search it
            foreach (var kvp in userCompanies.OrderBy(c => c.Value))
            {
                // Entries are collected on this object first and are attached to the response only
                // if some row was read.
                var company = new WeekSummaryCompany
                {
                    CompanyName = kvp.Value,
                    ProjectTaskSummaries = new WeekSummaryProjectTaskCollection()
                };

                // A fresh context per company keeps the caller's login user and user ids but swaps
                // in this company's id, so the week query runs against that company's data.
                using (var dataAccess = await DataAccess.CreateAsync(
                    new DataAccessContext(context.LoginUserId, kvp.Key, context.UserId),
                    false).ConfigureAwait(false))
                using (var sqlCommand =
                    dataAccess.CreateSqlCommand(
                        GetWeekSummarySql(dataAccess)))
                {
                    sqlCommand.AddString("@UserID", 15, context.UserId);
                    sqlCommand.AddDateTime("@StartDate", startDate);
                    // The security flag comes from the company opened for this iteration, so each
                    // company can filter projects differently.
                    sqlCommand.AddBoolean("@ProjectSecurityEnabled", dataAccess.CurrentCompany.ProjectSecurityEnabled);

                    //  loop through all of the returned rows
                    using (var sqlDataReader = await sqlCommand.ExecuteReaderAsync()
                        .ConfigureAwait(false))
                    {
                        // Grouping relies on adjacency: a new entry starts whenever the project or
                        // task id differs from the previous row. For example, rows (P1,T1),
                        // (P1,T1), (P1,T2) give two entries with two days and one day. If (P1,T1)
                        // came back after (P1,T2), it would become a third, separate entry. On the
                        // first row both last ids are null, so any non-null id read starts an
                        // entry.
                        string lastProjectId = null;
                        string lastTaskId = null;
                        WeekSummaryProjectTask projectTask = null;

                        while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                        {
                            var projectId = sqlDataReader.GetString("ProjectID");
                            var taskId = sqlDataReader.GetString("TaskID");

                            //  create a day record
                            var day = ReadWeekSummaryProjectTaskDay(sqlDataReader);

                            //  if this is a new project task, add it
                            if (!string.Equals(projectId, lastProjectId) ||
                                !string.Equals(taskId, lastTaskId))
                            {
                                // Descriptions and the task number are taken from the first row of
                                // each group, and later rows in the group only contribute day
                                // records. New transactions are always disallowed in this summary.
                                projectTask = new WeekSummaryProjectTask
                                {
                                    AllowNewTransaction = false,
                                    DaySummary = new WeekSummaryProjectTaskDayCollection(),
                                    ProjectDescription = sqlDataReader.GetString("ProjectDescription"),
                                    ProjectId = projectId,
                                    TaskDescription = sqlDataReader.GetString("TaskDescription"),
                                    TaskId = taskId,
                                    TaskNumber = sqlDataReader.GetInt("TaskNumber")
                                };

                                // The entry is attached before its days are added. Later days
                                // still land in it because projectTask keeps the same reference.
                                company.ProjectTaskSummaries.Add(projectTask);
                            }

                            //  add the day summary
                            projectTask.DaySummary.Add(day);

                            //  track the most recently added id's
                            lastProjectId = projectId;
                            // Both ids are tracked together, so the same task id under a different
                            // project still counts as a new group.
                            lastTaskId = taskId;
                        }
                    }
                }

                // A company with no rows is dropped, so users see only companies with time in the
                // week.
                if (company.ProjectTaskSummaries.Count > 0)
                    companies.Add(company);
            }

            // An empty collection is returned when no company qualifies or none has rows.
            return new GetWeekSummaryAllCompaniesResponse
            {
                Companies = companies
            };
        }

        /// <summary>
        /// Sends each statement transaction through the same command and returns how many
        /// executions affected at least one row. For example, three items where one affects nothing
        /// return 2. An empty list executes nothing and returns 0.
        /// </summary>
        public static async Task<CountResponse> SaveStatementTransactionsAsync(
            SaveStatementTransactionsRequest saveStatementTransactionsRequest,
            DataAccessContext context)
        {
            // Runs against the context's own company only, unlike the week summary.
            using (var dataAccess = await DataAccess.CreateAsync(context, false)
                .ConfigureAwait(false))
            using (var sqlCommand =
                dataAccess.CreateSqlCommand(Sql.ImportStatementTransaction))
            {
                // Counts per item, not per row: an execution affecting several rows still adds
                // one.
                var count = 0;

                foreach (var statementTransaction in saveStatementTransactionsRequest.StatementTransactions)
                {
                    // Parameters are rebuilt for every item. Without the clear, each pass would
                    // append another set of same-named parameters to the command.
                    sqlCommand.Parameters.Clear();

                    sqlCommand.AddString("@AccountType", 15, statementTransaction.AccountType);
                    sqlCommand.AddString("@BillingDescription", 500, statementTransaction.BillingDescription);
                    sqlCommand.AddString("@FinancialInstitution", 80, statementTransaction.FinancialInstitution);
                    sqlCommand.AddBoolean("@IsCredit", statementTransaction.IsCredit);
                    sqlCommand.AddString("@Last4", 4, statementTransaction.Last4);
                    sqlCommand.AddDateTime("@PostedDate", statementTransaction.PostedDate.GetDate());
                    sqlCommand.AddDecimal("@TransactionAmount", statementTransaction.TransactionAmount);
                    sqlCommand.AddDateTime("@TransactionDate", statementTransaction.TransactionDate.GetDate());
                    sqlCommand.AddString("@TransactionDescription", 60,
                        statementTransaction.TransactionDescription);
                    // The transaction id and its hash are passed with their own lengths, 255 and
                    // 64.
                    sqlCommand.AddString("@TransactionID", 255, statementTransaction.TransactionId);
                    sqlCommand.AddString("@TransactionIDHash", 64,
                        statementTransaction.TransactionIdHash);
                    sqlCommand.AddString("@TransactionType", 15, statementTransaction.TransactionType);
                    // The caller's user id, not a value from the request item, ties each imported
                    // transaction to the user.
                    sqlCommand.AddString("@UserID", 15, context.UserId);

                    // A result of zero or less, including -1 when the batch reports no row counts,
                    // is not counted.
                    if (await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false) > 0)
                        count++;
                }

                return new CountResponse
                {
                    Count = count
                };
            }
        }

        /// <summary>
        /// Applies one submission time to every listed transaction number and returns how many
        /// executions affected rows. Numbers are processed in collection order, and a repeated
        /// number executes again.
        /// </summary>
        public static async Task<CountResponse> SaveSubmissionTransactionsAsync(
            DateTime submissionDateTime, IntCollection transactionNumbers, DataAccessContext context)
        {
            var count = 0;

            using (var dataAccess = await DataAccess.CreateAsync(context, false)
                .ConfigureAwait(false))
            using (var sqlCommand =
                dataAccess.CreateSqlCommand(Sql.SaveSubmissionTransaction))
            {
                // The submission time is bound once and shared by every execution in the loop.
                sqlCommand.AddDateTime("@SubmissionDateTime", submissionDateTime);
                // AddInt's result is used to reach the command's parameter collection. The named
                // parameter is kept so the loop can change only its value instead of rebuilding
                // the parameters.
                var transactionNumberParameter = sqlCommand.AddInt("@TransactionNumber", 0).Parameters["@TransactionNumber"];

                foreach (var statementTransaction in transactionNumbers)
                {
                    // Despite the loop variable's name, each item is an int transaction number
                    // that replaces the previous value before the next execution.
                    transactionNumberParameter.Value = statementTransaction;

                    if (await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false) > 0)
                        count++;
                }

                return new CountResponse
                {
                    Count = count
                };
            }
        }

        /// <summary>
        /// Saves one time transaction from the request's cost quantity, task number and dates. It
        /// returns the new transaction number, and throws after logging a warning when the command
        /// reports an error or gives back a non-positive number.
        /// </summary>
        public static async Task<SaveTimeTransactionResponse> SaveTimeTransactionUsingDefaultsAsync(
            SaveTimeTransactionUsingDefaultsRequest saveTimeTransactionRequest, DataAccessContext context)
        {
            using (var dataAccess = await DataAccess.CreateAsync(context, false).ConfigureAwait(false))
            using (var sqlCommand = dataAccess.CreateSqlCommand(Sql.SaveTimeTransactionUsingDefaults))
            {
                sqlCommand.AddDecimal("@CostQuantity", saveTimeTransactionRequest.CostQuantity);
                sqlCommand.AddDateTime("@SubmittedDateTime", saveTimeTransactionRequest.SubmittedDateTime);
                sqlCommand.AddInt("@TaskNumber", saveTimeTransactionRequest.TaskNumber);
                sqlCommand.AddDateTime("@TransactionDate", saveTimeTransactionRequest.TransactionDate);
                // Added without a value and read back after execution, as are the error flag and
                // message below.
                sqlCommand.AddInt("@TransactionNumber");
                sqlCommand.AddString("@UserID", 15, context.UserId);
                sqlCommand.AddBoolean("@Error");
                sqlCommand.AddString("@ErrorMessage", 255);

                await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

                // A null flag counts as no error, since only an explicit true passes the
                // comparison.
                bool error = sqlCommand.GetBoolean("@Error") == true;
                string errorMessage = sqlCommand.GetString("@ErrorMessage");
                // A null transaction number becomes 0, which the positive-number check then
                // rejects.
                int transactionNumber = sqlCommand.GetInt("@TransactionNumber") ?? 0;

                if (error)
                {
                    // The same message, or the same fallback text when none came back, is logged
                    // under the login user and then thrown.
                    await Log.WarnAsync(errorMessage ??
                                        "Unexpected error saving new time transaction using defaults",
                        context.LoginUserId).ConfigureAwait(false);

                    throw new Exception(errorMessage ??
                                        "Unexpected error saving new time transaction using defaults");
                }

                // Checked only when no error flag was raised. A number such as 0 or -1 is logged
                // and thrown with that value in the text.
                if (transactionNumber <= 0)
                {
                    await Log.WarnAsync(string.Format(CultureInfo.CurrentCulture,
                            "Error saving new time transaction using defaults, returned invalid TransactionNumber: {0}",
                            transactionNumber),
                        context.LoginUserId).ConfigureAwait(false);

                    throw new Exception(string.Format(CultureInfo.CurrentCulture,
                        "Error saving new time transaction using defaults, returned invalid TransactionNumber: {0}",
                        transactionNumber));
                }

                return new SaveTimeTransactionResponse
                {
                    TransactionNumber = transactionNumber
                };
            }
        }

        /// <summary>
        /// Updates statement transactions item by item, reusing the same command and counting the
        /// executions that affected rows. It takes the same request type as the import but sends a
        /// different field set: card, exclude, project and task fields, with no amounts or dates.
        /// </summary>
        public static async Task<CountResponse> UpdateStatementTransactionsAsync(
            SaveStatementTransactionsRequest updateStatementTransactionsRequest,
            DataAccessContext context)
        {
            using (var dataAccess = await DataAccess.CreateAsync(context, false)
                .ConfigureAwait(false))
            using (var sqlCommand =
                dataAccess.CreateSqlCommand(Sql.UpdateStatementTransaction))
            {
                var count = 0;

                foreach (var statementTransaction in updateStatementTransactionsRequest.StatementTransactions)
                {
                    // Cleared per item for the same reason as in the import loop, so each
                    // execution carries exactly one set of parameters.
                    sqlCommand.Parameters.Clear();

                    sqlCommand.AddString("@BillingDescription", 500, statementTransaction.BillingDescription);
                    sqlCommand.AddString("@CardName", 15, statementTransaction.CardName);
                    sqlCommand.AddBoolean("@Exclude", statementTransaction.Exclude);
                    sqlCommand.AddString("@FinancialInstitution", 80, statementTransaction.FinancialInstitution);
                    sqlCommand.AddBoolean("@IsUserImported", statementTransaction.IsUserImported);
                    sqlCommand.AddString("@Last4", 4, statementTransaction.Last4);
                    sqlCommand.AddString("@NameOnCard", 40, statementTransaction.NameOnCard);
                    sqlCommand.AddString("@ProjectID", 20, statementTransaction.ProjectId);
                    sqlCommand.AddString("@TaskID", 20, statementTransaction.TaskId);
                    sqlCommand.AddString("@TransactionDescription", 60,
                        statementTransaction.TransactionDescription);
                    // Alongside the user id, the hash is the only transaction identifier passed to
                    // the update.
                    sqlCommand.AddString("@TransactionIDHash", 64, statementTransaction.TransactionIdHash);
                    sqlCommand.AddString("@UserID", 15, context.UserId);

                    // Items whose update affects no row add nothing to the returned count.
                    if (await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false) > 0)
                        count++;
                }

                return new CountResponse
                {
                    Count = count
                };
            }
        }
    }
}
