/*
 * Reads and saves time-and-expense data for the user and company carried in a DataAccessContext,
 * mapping SQL rows to V2 contract objects. Each public method opens its own DataAccess from the
 * context and runs a statement from the Sql class, with parameters taken from the context, the
 * arguments or AppSettings. It maps every row field by field through the name-based reader
 * getters, so a missing column, or a NULL where a plain getter is used, throws.
 * GetStatementTransactionsAsync and GetTimeTransactionAsync close their DataAccess first and then
 * call CompanyModel to check or complete the result. SaveTimeTransactionAsync learns its outcome
 * from output parameters rather than rows.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
    using Sql = IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql;

    /// <summary>
    /// The reads and the time save that TimeExpenseV2Controller calls and no other part of the
    /// model holds in the V2 form. Each follows the SOAP operation that does the same job
    /// (ProjectCostService: TimeExpense_GetMonthSummary, _GetSubmissionList,
    /// _GetStatementTransactions, _GetWeekSummary, _GetTransaction) and the time save of TimeExpenseModel.Get.
    /// </summary>
    public partial class TimeExpenseModel
    {
        /// <summary>
        /// Runs Sql.GetMonthlySummary for context.UserId and the two dates, and turns each row into
        /// one DaySummary in the order the reader returns them. When no row comes back, the
        /// collection is empty, not null.
        /// </summary>
        public static async Task<GetMonthSummaryResponse> GetMonthSummaryAsync(DateTime startDate, DateTime endDate, DataAccessContext context)
        {
            var daySummaries = new DaySummaryCollection();

            // Uses the default authorization argument of CreateAsync, unlike GetWeekSummaryAsync
            // and SaveTimeTransactionAsync, which pass false.
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var command = dataAccess.CreateSqlCommand(Sql.GetMonthlySummary))
            {
                command.AddString("@UserID", 15, context.UserId);
                command.AddDateTime("@StartDate", startDate);
                command.AddDateTime("@EndDate", endDate);

                using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    while (await reader.ReadAsync().ConfigureAwait(false))
                    {
                        // The amount and count columns are read with the plain getters, so the
                        // query must return non-NULL values for them or the read throws.
                        daySummaries.Add(new DaySummary
                        {
                            Date = reader.GetDateTime("TransactionDate"),
                            ExpenseAmount = reader.GetDecimal("ExpenseAmount"),
                            ExpenseCount = reader.GetInt("ExpenseCount"),
                            TimeAmount = reader.GetDecimal("TimeAmount"),
                            TimeCount = reader.GetInt("TimeCount")
                        });
                    }
                }
            }

            return new GetMonthSummaryResponse { DaySummaries = daySummaries };
        }

        /// <summary>
        /// Unlike the other reads, this one filters by the userId argument rather than by
        /// context.UserId.
        /// </summary>
        public static async Task<GetReportsResponse> GetReportListAsync(string userId, DataAccessContext context)
        {
            var reports = new ReportCollection();

            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var command = dataAccess.CreateSqlCommand(Sql.GetReportList))
            {
                command.AddString("@UserID", 15, userId);

                using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    while (await reader.ReadAsync().ConfigureAwait(false))
                    {
                        reports.Add(new Report
                        {
                            Id = reader.GetString("ReportID"),
                            ReportDescription = reader.GetString("ReportDescription"),
                            Title = reader.GetString("Title")
                        });
                    }
                }
            }

            return new GetReportsResponse { Reports = reports };
        }

        /// <summary>
        /// Reads the user's pending statement lines, then flags those whose project (or task) is
        /// not among the user's projects (tasks) or takes no expense.
        /// </summary>
        public static async Task<GetStatementTransactionsResponse> GetStatementTransactionsAsync(DataAccessContext context)
        {
            var statementTransactions = new StatementTransactionCollection();

            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var command = dataAccess.CreateSqlCommand(Sql.GetStatementTransactions))
            {
                command.AddString("@UserID", 15, context.UserId);

                using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    while (await reader.ReadAsync().ConfigureAwait(false))
                    {
                        // Exclude, IsDuplicate, ProjectInvalid and TaskInvalid all start false.
                        // The checks below only ever set the two Invalid flags, so Exclude and
                        // IsDuplicate leave this method false.
                        statementTransactions.Add(new StatementTransaction
                        {
                            AccountType = reader.GetString("AccountType"),
                            BillingDescription = reader.GetString("BillingDescription"),
                            CardName = reader.GetString("CardName"),
                            Exclude = false,
                            FinancialInstitution = reader.GetString("FinancialInstitution"),
                            IsCredit = reader.GetBoolean("IsCredit"),
                            IsDuplicate = false,
                            IsUserImported = reader.GetBoolean("IsUserImported"),
                            Last4 = reader.GetString("Last4"),
                            NameOnCard = reader.GetString("NameOnCard"),
                            OriginalDescription = reader.GetString("OriginalDescription"),
                            PostedDate = reader.GetDateTime("PostedDate"),
                            ProjectDescription = reader.GetString("ProjectDescription"),
                            ProjectId = reader.GetString("ProjectID"),
                            ProjectInvalid = false,
                            TaskDescription = reader.GetString("TaskDescription"),
                            TaskId = reader.GetString("TaskID"),
                            TaskInvalid = false,
                            TransactionAmount = reader.GetDecimal("TransactionAmount"),
                            TransactionDate = reader.GetDateTime("TransactionDate"),
                            TransactionDescription = reader.GetString("TransactionDescription"),
                            TransactionId = reader.GetString("TransactionID"),
                            TransactionIdHash = reader.GetString("TransactionIDHash"),
                            TransactionType = reader.GetString("TransactionType"),
                            UserId = reader.GetString("UserID")
                        });
                    }
                }
            }

            // The user's project list is fetched once, after the reader is closed, and serves the
            // checks of every project group below.
            var projects = (await CompanyModel.GetProjectsAsync(context).ConfigureAwait(false)).Projects;

            // Grouping by project id means each distinct project is looked up once and its tasks
            // fetched once. For example, lines for P1, P1 and P2 form two groups and cause at most
            // two task requests.
            foreach (var statementProject in statementTransactions.Where(st => st.ProjectId != null).GroupBy(st => st.ProjectId))
            {
                // SingleOrDefault gives null when the project is not in the list, and it throws if
                // the list holds the same ProjectId twice.
                var project = projects.SingleOrDefault(p => p.ProjectId == statementProject.Key);

                // True both when the project is missing (null) and when ExpenseAllowed is not
                // true. Every line of that project is then flagged on both project and task, and
                // continue skips the task lookup, which would otherwise dereference a null project
                // below.
                if (project?.ExpenseAllowed != true)
                {
                    statementTransactions.Where(st => st.ProjectId == statementProject.Key).ForEach(st =>
                    {
                        st.ProjectInvalid = true;
                        st.TaskInvalid = true;
                    });
                    continue;
                }

                // One CompanyModel call per valid project, awaited in turn, keyed by the project's
                // ProjectNumber rather than by its id.
                var tasks = (await CompanyModel.GetTasksAsync(new GetTasksRequest
                {
                    CompanyId = context.CompanyId,
                    ProjectNumber = project.ProjectNumber,
                    UserId = context.UserId
                }, context).ConfigureAwait(false)).Tasks;

                // Within this project, lines are grouped by task id, so each task is looked up
                // once in the fetched list.
                foreach (var statementTask in statementTransactions.Where(st => st.ProjectId == statementProject.Key && st.TaskId != null).GroupBy(st => st.TaskId))
                {
                    var task = tasks.SingleOrDefault(t => t.TaskId == statementTask.Key);

                    // A task that is missing or takes no expense marks only TaskInvalid on its
                    // lines; ProjectInvalid stays false because the project passed its check.
                    if (task?.ExpenseAllowed != true)
                    {
                        statementTransactions.Where(st => st.ProjectId == statementProject.Key && st.TaskId == statementTask.Key).ForEach(st => st.TaskInvalid = true);
                    }
                }
            }

            return new GetStatementTransactionsResponse { StatementTransactions = statementTransactions };
        }

        /// <summary>
        /// Returns at most SubmissionReturnCount dated submissions; one more is asked for, so that
        /// HasMoreSubmissions tells whether older ones are left.
        /// </summary>
        public static async Task<GetSubmissionListResponse> GetSubmissionListAsync(DateTime? startFrom, DataAccessContext context)
        {
            var submissions = new SubmissionCollection();
            var hasMoreSubmissions = false;

            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var command = dataAccess.CreateSqlCommand(Sql.GetSubmissionList))
            {
                command.AddString("@UserID", 15, context.UserId);
                command.AddDateTime("@StartFrom", startFrom);
                // One row more than the limit is asked for so that its presence can be detected.
                // For example, with SubmissionReturnCount 10, @ReturnCount is 11.
                command.AddInt("@ReturnCount", DataAccess.AppSettings.SubmissionReturnCount + 1);

                using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    while (await reader.ReadAsync().ConfigureAwait(false))
                    {
                        var submission = new Submission
                        {
                            SubmissionDateTime = reader.GetDateTimeOrDefault("SubmissionDateTime"),
                            TransactionCount = reader.GetInt("TransactionCount")
                        };

                        // Rows are kept while fewer than SubmissionReturnCount dated submissions
                        // are kept, and undated rows don't count toward that limit. Once it is
                        // reached, every further row, dated or not, only sets the flag. With a
                        // limit of 2 and rows A, undated, B, C, the method keeps A, the undated
                        // row and B, and C sets HasMoreSubmissions.
                        if (submissions.Count(s => s.SubmissionDateTime != null) < DataAccess.AppSettings.SubmissionReturnCount)
                            submissions.Add(submission);
                        else
                            hasMoreSubmissions = true;
                    }
                }
            }

            return new GetSubmissionListResponse
            {
                HasMoreSubmissions = hasMoreSubmissions,
                Submissions = submissions
            };
        }

        /// <summary>
        /// The week as the SOAP operation and GetWeekSummaryAllCompaniesAsync read it: one summary a
        /// project and task with its days, and the recently used tasks.
        /// </summary>
        public static async Task<GetWeekSummaryResponse> GetWeekSummaryAsync(DateTime date, DataAccessContext context)
        {
            WeekSummaryProjectTaskCollection projectTasks = new WeekSummaryProjectTaskCollection();
            WeekSummaryRecentProjectTaskCollection recentProjectTasks = new WeekSummaryRecentProjectTaskCollection();

            // One DataAccess serves both commands, so both queries see the same CurrentCompany and
            // its ProjectSecurityEnabled setting.
            using (DataAccess dataAccess = await DataAccess.CreateAsync(context, authorization: false).ConfigureAwait(false))
            {
                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(GetWeekSummarySql(dataAccess)))
                {
                    sqlCommand.AddString(name: "@UserID", size: 15, value: context.UserId);
                    sqlCommand.AddDateTime(name: "@StartDate", value: date);
                    sqlCommand.AddBoolean(name: "@ProjectSecurityEnabled", value: dataAccess.CurrentCompany.ProjectSecurityEnabled);

                    using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        // Rows come ordered by project and task; each new pair starts a summary
                        // and every row adds one day to the current one.
                        string projectId = null;
                        string taskId = null;
                        WeekSummaryProjectTask projectTask = null;

                        while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                        {
                            string rowProjectId = sqlDataReader.GetString("ProjectID");
                            string rowTaskId = sqlDataReader.GetString("TaskID");

                            // Every row gives exactly one day, whether it opens a new summary or
                            // continues the current one.
                            WeekSummaryProjectTaskDay day = ReadWeekSummaryProjectTaskDay(sqlDataReader);

                            // Only consecutive rows with the same pair are merged. Rows
                            // (P1,T1,Mon), (P1,T1,Tue), (P1,T2,Mon) give two summaries, the first
                            // with two days. If a pair turned up again after a different one, it
                            // would start a second summary for that pair.
                            if (rowProjectId != projectId || rowTaskId != taskId)
                            {
                                // The header fields come from the row that opens the summary;
                                // later rows of the same pair add only their day.
                                projectTask = new WeekSummaryProjectTask
                                {
                                    AllowNewTransaction = sqlDataReader.GetBoolean("AllowNewTransaction"),
                                    DaySummary = new WeekSummaryProjectTaskDayCollection(),
                                    ProjectDescription = sqlDataReader.GetString("ProjectDescription"),
                                    ProjectId = rowProjectId,
                                    TaskDescription = sqlDataReader.GetString("TaskDescription"),
                                    TaskId = rowTaskId,
                                    TaskNumber = sqlDataReader.GetInt("TaskNumber")
                                };

                                projectTasks.Add(projectTask);
                            }

                            projectTask.DaySummary.Add(day);
                            projectId = rowProjectId;
                            taskId = rowTaskId;
                        }
                    }
                }

                // The recent-task query gets the week date as @TransactionDate, together with the
                // day and count limits from AppSettings.
                using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(GetWeekRecentSummarySql(dataAccess)))
                {
                    sqlCommand.AddString(name: "@UserID", size: 15, value: context.UserId);
                    sqlCommand.AddDateTime(name: "@TransactionDate", value: date);
                    sqlCommand.AddInt(name: "@LimitDays", value: DataAccess.AppSettings.RecentTransactionLimitDays);
                    sqlCommand.AddInt(name: "@LimitNumber", value: DataAccess.AppSettings.RecentTransactionLimitNumber);
                    sqlCommand.AddBoolean(name: "@ProjectSecurityEnabled", value: dataAccess.CurrentCompany.ProjectSecurityEnabled);

                    using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
                        {
                            // Each row becomes one recent entry as it stands, with no grouping or
                            // removal of duplicates.
                            recentProjectTasks.Add(new WeekSummaryRecentProjectTask
                            {
                                AllowLabor = sqlDataReader.GetBoolean("AllowLabor"),
                                AllowSubcontract = sqlDataReader.GetBoolean("AllowSubcontract"),
                                ProjectDescription = sqlDataReader.GetString("ProjectDescription"),
                                ProjectId = sqlDataReader.GetString("ProjectID"),
                                TaskDescription = sqlDataReader.GetString("TaskDescription"),
                                TaskId = sqlDataReader.GetString("TaskID"),
                                TaskNumber = sqlDataReader.GetInt("TaskNumber")
                            });
                        }
                    }
                }
            }

            return new GetWeekSummaryResponse
            {
                ProjectTaskSummaries = projectTasks,
                RecentProjectTaskSummaries = recentProjectTasks
            };
        }

        /// <summary>
        /// The time counterpart of GetExpenseTransactionAsync: null when no row exists, a bad
        /// request when the row is not time or has no valid pay code rates.
        /// </summary>
        public static async Task<GetTimeTransactionResponse> GetTimeTransactionAsync(int transactionNumber, DataAccessContext context)
        {
            // These are declared outside the using blocks so they outlive the reader and
            // connection. Every path that leaves the block without setting them either returns or
            // throws, so they are assigned before use below.
            TimeTransaction transaction;
            PayCodeRates payCodeRates;
            Project project;
            DataContracts.V2.Task task;

            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var command = dataAccess.CreateSqlCommand(Sql.GetTransaction))
            {
                command.AddInt("@TransactionNumber", transactionNumber);

                using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    if (!await reader.ReadAsync().ConfigureAwait(false))
                    {
                        await Log.WarnAsync($"Transaction not found: {transactionNumber}", context.LoginUserId).ConfigureAwait(false);
                        return null; // 404 Not Found
                    }

                    // The type is checked before any other column is read, so a row of another
                    // transaction type never becomes a TimeTransaction.
                    if (reader.GetShort("TransactionType") != (int)TransactionType.Time)
                    {
                        throw new BadRequestException("Invalid transaction type, not a time transaction");
                    }

                    // BillingDescription is normalised to CR line endings, as the save normalises
                    // it. UserDefinedDate1 and 2 turn the Empty date that the save writes for a
                    // missing date back into null. ReasonCodeId, ReasonNote and
                    // RespondToMessageNumber are set to fixed values rather than read from the
                    // row.
                    transaction = new TimeTransaction
                    {
                        BillingDescription = reader.GetString("BillingDescription").ReplaceLineEndings(LineEnding.Cr).Trim(),
                        BillingExtendedAmount = reader.GetDecimal("BillingExtendedAmount"),
                        BillingIsApproved = reader.GetBoolean("BillingIsApproved"),
                        BillingQuantity = reader.GetDecimal("BillingQuantity"),
                        BillingUnitAmount = reader.GetDecimal("BillingUnitAmount"),
                        CostCategory = reader.GetShort("CostCategory"),
                        CostCategoryString = reader.GetString("CostCategoryString"),
                        CostExtendedAmount = reader.GetDecimal("CostExtendedAmount"),
                        CostIsApproved = reader.GetBoolean("CostIsApproved"),
                        CostQuantity = reader.GetDecimal("CostQuantity"),
                        CostUnitAmount = reader.GetDecimal("CostUnitAmount"),
                        HasAttachment = reader.GetBoolean("HasAttachment"),
                        HasNote = reader.GetBoolean("HasNote"),
                        IsOpen = reader.GetBoolean("IsOpen"),
                        IsRejected = reader.GetBoolean("IsRejected"),
                        PayCodeId = reader.GetString("PayCodeID"),
                        PayGroupId = reader.GetString("PayGroupID"),
                        PayrollQuantity = reader.GetDecimal("PayrollQuantity"),
                        ProjectId = reader.GetString("ProjectID"),
                        ReasonCodeId = string.Empty,
                        ReasonNote = string.Empty,
                        RespondToMessageNumber = 0,
                        SubCostCategory = reader.GetShort("SubCostCategory"),
                        SubCostCategoryString = reader.GetString("SubCostCategoryString"),
                        TaskId = reader.GetString("TaskID"),
                        TaskNumber = reader.GetInt("Task_TaskNumber"),
                        TransactionDate = reader.GetDateTime("TransactionDate"),
                        TransactionDescription = reader.GetString("TransactionDescription"),
                        TransactionNumber = reader.GetInt("TransactionNumber"),
                        UserDefinedCurrency1 = reader.GetDecimal("UserDefinedCurrency1"),
                        UserDefinedCurrency2 = reader.GetDecimal("UserDefinedCurrency2"),
                        UserDefinedDate1 = reader.GetDateTime("UserDefinedDate1").ToNullIfEmpty(),
                        UserDefinedDate2 = reader.GetDateTime("UserDefinedDate2").ToNullIfEmpty(),
                        UserDefinedString1 = reader.GetString("UserDefinedString1"),
                        UserDefinedString2 = reader.GetString("UserDefinedString2"),
                        UserId = reader.GetString("UserID")
                    };
                    // Reads from the same current row, so it has to run before the reader is
                    // disposed.
                    ReadProjectAndTask(reader, out project, out task);
                }
            }

            // The rates are looked up after the connection is closed, using the task number read
            // from the row's Task_ columns, and always for the Time transaction type.
            var getPayCodeRatesResponse = await CompanyModel.GetPayCodeRatesAsync(new GetPayCodeRatesRequest
            {
                CompanyId = context.CompanyId,
                PayCodeId = transaction.PayCodeId,
                TaskNumber = task.TaskNumber,
                TransactionDate = transaction.TransactionDate,
                TransactionType = TransactionType.Time,
                UserId = context.UserId
            }, context).ConfigureAwait(false);

            // A missing response raises a general Exception, unlike the BadRequestException raised
            // below for missing rates.
            if (getPayCodeRatesResponse is null)
            {
                throw new Exception("GetPayCodeRates response is null");
            }

            // Takes the first rate set valid on the transaction date; the list order decides which
            // one wins when several are valid.
            payCodeRates = getPayCodeRatesResponse.PayCodeRates.FirstOrDefault(r => r.IsValidForDate(transaction.TransactionDate));

            // Both the case where no rate set covers the date and the case where the chosen set
            // has RateFound not true end in a bad request.
            if (payCodeRates?.RateFound != true)
            {
                throw new BadRequestException("Pay Code Rates not found");
            }

            return new GetTimeTransactionResponse
            {
                PayCodeRates = payCodeRates,
                Project = project,
                Task = task,
                Transaction = transaction
            };
        }

        /// <summary>
        /// Saves a new time entry; the statement reports the new number or its error through its
        /// output parameters.
        /// </summary>
        public static async Task<SaveTimeTransactionResponse> SaveTimeTransactionAsync(SaveTimeTransactionRequest saveTimeTransactionRequest, DataAccessContext context)
        {
            // Passes false as the second argument, as GetWeekSummaryAsync does with authorization:
            // false.
            using (var dataAccess = await DataAccess.CreateAsync(context, false).ConfigureAwait(false))
            using (var command = dataAccess.CreateSqlCommand(Sql.SaveTimeTransaction))
            {
                // The billing text is normalised to CR line endings and cut to 500 characters
                // before it is sent.
                command.AddString("@BillingDescription", -1, saveTimeTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings(LineEnding.Cr).Truncate(500));
                command.AddDecimal("@BillingQuantity", saveTimeTransactionRequest.Transaction.BillingQuantity);
                command.AddDecimal("@BillingUnitAmount", saveTimeTransactionRequest.Transaction.BillingUnitAmount);
                command.AddDecimal("@CostQuantity", saveTimeTransactionRequest.Transaction.CostQuantity);
                command.AddDecimal("@CostUnitAmount", saveTimeTransactionRequest.Transaction.CostUnitAmount);
                command.AddString("@PayCodeID", 6, saveTimeTransactionRequest.Transaction.PayCodeId);
                command.AddDecimal("@PayrollQuantity", saveTimeTransactionRequest.Transaction.PayrollQuantity);
                command.AddShort("@SubCostCategory", (short)saveTimeTransactionRequest.Transaction.SubCostCategory);
                command.AddDateTime("@SubmittedDateTime", saveTimeTransactionRequest.Transaction.SubmittedDateTime);
                command.AddInt("@TaskNumber", saveTimeTransactionRequest.Transaction.TaskNumber);
                command.AddDateTime("@TransactionDate", saveTimeTransactionRequest.Transaction.TransactionDate);
                command.AddString("@TransactionDescription", 60, saveTimeTransactionRequest.Transaction.TransactionDescription);
                // Added without a value; the statement fills it, and it is read back after
                // execution.
                command.AddInt("@TransactionNumber");
                command.AddDecimal("@UserDefinedCurrency1", saveTimeTransactionRequest.Transaction.UserDefinedCurrency1);
                command.AddDecimal("@UserDefinedCurrency2", saveTimeTransactionRequest.Transaction.UserDefinedCurrency2);
                // A null date is sent as DateTimeExtensions.Empty, which GetTimeTransactionAsync
                // turns back into null with ToNullIfEmpty.
                command.AddDateTime("@UserDefinedDate1", saveTimeTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty);
                command.AddDateTime("@UserDefinedDate2", saveTimeTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty);
                command.AddString("@UserDefinedString1", 20, saveTimeTransactionRequest.Transaction.UserDefinedString1);
                command.AddString("@UserDefinedString2", 20, saveTimeTransactionRequest.Transaction.UserDefinedString2);
                command.AddString("@UserID", 15, context.UserId);
                // RecordNote is dereferenced here, so the request must carry one even when there
                // is no note to save.
                command.AddShort("@NoteOperation", (short)saveTimeTransactionRequest.RecordNote.NoteOperation);
                command.AddString("@NoteText", -1, saveTimeTransactionRequest.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32000));
                // @Error and @ErrorMessage are likewise filled by the statement and read after
                // execution.
                command.AddBoolean("@Error");
                command.AddString("@ErrorMessage", 255);

                await command.ExecuteNonQueryAsync().ConfigureAwait(false);

                // A NULL @Error counts as no error.
                var error = command.GetBoolean("@Error") == true;
                var errorMessage = command.GetString("@ErrorMessage");
                // A NULL transaction number becomes 0, which then fails the check below.
                var transactionNumber = command.GetInt("@TransactionNumber") ?? 0;

                // The error flag is checked before the number. When it is set, the statement's
                // message is both logged and thrown, with a fixed text used if the message is
                // NULL.
                if (error)
                {
                    await Log.WarnAsync(errorMessage ?? "Unexpected error saving new time transaction", context.LoginUserId).ConfigureAwait(false);
                    throw new Exception(errorMessage ?? "Unexpected error saving new time transaction");
                }

                // For example, @Error false with @TransactionNumber NULL gives 0 here, so the
                // method logs a warning and throws instead of returning 0.
                if (transactionNumber <= 0)
                {
                    await Log.WarnAsync($"Error saving new time transaction, returned invalid TransactionNumber: {transactionNumber}", context.LoginUserId).ConfigureAwait(false);
                    throw new Exception($"Error saving new time transaction, returned invalid TransactionNumber: {transactionNumber}");
                }

                return new SaveTimeTransactionResponse { TransactionNumber = transactionNumber };
            }
        }

        /// <summary>
        /// The project and task of a transaction row, read from its Project_ and Task_ prefixed columns.
        /// </summary>
        private static void ReadProjectAndTask(SqlDataReader reader, out Project project, out DataContracts.V2.Task task)
        {
            // Reads only the Project_ and Task_ prefixed columns of the current row with plain
            // getters, so a NULL in any of them throws. TaskNumber comes from Task_TaskNumber, the
            // same column the transaction's own TaskNumber is read from.
            project = new Project
            {
                ExpenseAllowed = reader.GetBoolean("Project_ExpenseAllowed"),
                ProjectDescription = reader.GetString("Project_ProjectDescription"),
                ProjectId = reader.GetString("Project_ProjectID"),
                ProjectNumber = reader.GetInt("Project_ProjectNumber"),
                TimeAllowed = reader.GetBoolean("Project_TimeAllowed")
            };
            task = new DataContracts.V2.Task
            {
                BillingAllowed = reader.GetBoolean("Task_BillingAllowed"),
                DefaultBillingDescription = reader.GetString("Task_DefaultBillingDescription"),
                DefaultTransactionDescription = reader.GetString("Task_DefaultTransactionDescription"),
                ExpenseAllowed = reader.GetBoolean("Task_ExpenseAllowed"),
                ParentNumber = reader.GetInt("Task_ParentNumber"),
                ProjectId = reader.GetString("Task_ProjectID"),
                Sequence = reader.GetInt("Task_Sequence"),
                TaskDescription = reader.GetString("Task_TaskDescription"),
                TaskId = reader.GetString("Task_TaskID"),
                TaskLevel = reader.GetInt("Task_TaskLevel"),
                TaskNumber = reader.GetInt("Task_TaskNumber"),
                TimeAllowed = reader.GetBoolean("Task_TimeAllowed")
            };
        }

        /// <summary>
        /// One day of a week summary row: its time and its expense.
        /// </summary>
        private static WeekSummaryProjectTaskDay ReadWeekSummaryProjectTaskDay(SqlDataReader sqlDataReader)
        {
            // Each row carries both the time and the expense figures for its date. TimeAmount maps
            // to Hours, and the two transaction numbers come from separate columns.
            return new WeekSummaryProjectTaskDay
            {
                Date = sqlDataReader.GetDateTime("TransactionDate"),
                Expense = new WeekSummaryProjectTaskDayExpense
                {
                    Count = sqlDataReader.GetInt("ExpenseCount"),
                    ExpenseAmount = sqlDataReader.GetDecimal("ExpenseAmount"),
                    RejectedTransaction = sqlDataReader.GetBoolean("ExpenseRejectedTransaction"),
                    TransactionNumber = sqlDataReader.GetInt("ExpenseTransactionNumber"),
                    TransactionOpen = sqlDataReader.GetBoolean("ExpenseTransactionOpen")
                },
                Time = new WeekSummaryProjectTaskDayTime
                {
                    Count = sqlDataReader.GetInt("TimeCount"),
                    Hours = sqlDataReader.GetDecimal("TimeAmount"),
                    RejectedTransaction = sqlDataReader.GetBoolean("TimeRejectedTransaction"),
                    TransactionNumber = sqlDataReader.GetInt("TimeTransactionNumber"),
                    TransactionOpen = sqlDataReader.GetBoolean("TimeTransactionOpen")
                }
            };
        }
    }
}
