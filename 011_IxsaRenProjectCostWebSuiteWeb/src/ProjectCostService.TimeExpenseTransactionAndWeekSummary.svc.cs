/*
 * Two time-and-expense service operations read data from SQL and map it into response contracts.
 * Each one checks the request, builds a data access context and runs its queries inside one
 * DataAccess scope. On failure it logs and returns a response built from a message string.
 * TimeExpense_GetTransaction reads one joined row into a transaction, its project and task and,
 * for some expenses, an exchange rate. It then calls GetPayCodeRates and keeps the first rate
 * valid on the transaction date. TimeExpense_GetWeekSummary runs two queries in sequence: it
 * groups the first query's rows into per-project/task day summaries, then lists recently used
 * project/tasks.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web {
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using DataContracts;
    using DataContracts.TimeExpense;
    using Shared.Extensions;
    using WebSuite.Shared;

    public partial class ProjectCostService : IProjectCostService {
        /// <summary>
        /// Loads one transaction by number, together with its project, task, pay code rate and
        /// exchange rate where one applies, and returns them in a single response. Every failure
        /// path returns a response carrying a message instead of throwing.
        /// </summary>
        public GetTransactionResponse TimeExpense_GetTransaction(GetTransactionRequest getTransactionRequest) {
            Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "Start");

            // A null request cannot supply a context, so the raw incoming message from the current
            // operation context is logged for diagnosis.
            if (getTransactionRequest == null) {
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), string.Format("GetTransactionRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage), null);
                return new GetTransactionResponse("GetTransactionRequest is null");
            }

            // The context is resolved outside the main try block. If resolving it fails, the
            // method returns at once with the exception message. If it succeeds, the later catch
            // blocks can read context.LoginUserId.
            DataAccessContext context;
            try {
                context = GetDataAccessContext(getTransactionRequest);
            } catch (Exception e) {
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", e.Message, OperationContext.Current.RequestContext.RequestMessage), null);
                return new GetTransactionResponse(string.Format("Context error: {0}", e.Message));
            }

            try {

                // These are created before the query so the success response can be built after
                // the using blocks close. exchangeRate stays null unless the row is an expense
                // with an exchange table. payCodeRate stays null until the lookup below succeeds.
                var transaction = new Transaction();
                var project = new Project();
                var task = new Task();
                PayCodeRates payCodeRate = null;
                ExchangeRate exchangeRate = null;

                // The nested using blocks dispose the reader, command and data access on every
                // exit, including the early returns inside the read branch.
                using (var dataAccess = new DataAccess(context)) {
                    using (var command = dataAccess.CreateSqlCommand(TimeExpense.Sql.GetTransaction)) {                        
                        command.AddInt("@TransactionNumber", getTransactionRequest.TransactionNumber);

                        using (var reader = command.ExecuteReader()) {
                            // Only the first row is consumed. If the query returns no row, the
                            // method returns "Transaction does not exist".
                            if (reader.Read()) {
                                // Only the billing description has its line endings converted to
                                // Cr and its surrounding whitespace trimmed. The other string
                                // columns are kept as read.
                                transaction.BillingDescription = reader.GetString("BillingDescription").ReplaceLineEndings(LineEnding.Cr).Trim();
                                transaction.BillingExtendedAmount = reader.GetDecimal("BillingExtendedAmount");
                                transaction.BillingIsApproved = reader.GetBoolean("BillingIsApproved");
                                transaction.BillingQuantity = reader.GetDecimal("BillingQuantity");
                                transaction.BillingUnitAmount = reader.GetDecimal("BillingUnitAmount");
                                transaction.CostCategory = reader.GetShort("CostCategory");
                                transaction.CostCategoryString = reader.GetString("CostCategoryString");
                                transaction.CostExtendedAmount = reader.GetDecimal("CostExtendedAmount");
                                transaction.CostIsApproved = reader.GetBoolean("CostIsApproved");
                                transaction.CostQuantity = reader.GetDecimal("CostQuantity");
                                transaction.CostUnitAmount = reader.GetDecimal("CostUnitAmount");
                                transaction.CreditCardName = reader.GetString("CreditCardName");
                                transaction.CurrencyId = reader.GetString("CurrencyID");
                                transaction.ExchangeDateTime = reader.GetDateTime("ExchangeDateTime");
                                transaction.ExchangeRate = reader.GetDecimal("ExchangeRate");
                                transaction.ExchangeTableId = reader.GetString("ExchangeTableID");
                                transaction.HasAttachment = reader.GetBoolean("HasAttachment");
                                transaction.HasNote = reader.GetBoolean("HasNote");
                                transaction.IsoCurrencyCode = reader.GetString("IsoCurrencyCode");
                                transaction.IsOpen = reader.GetBoolean("IsOpen");
                                transaction.IsRejected = reader.GetBoolean("IsRejected");
                                transaction.LinkedTransactionNumber = reader.GetInt("LinkedTransactionNumber");
                                transaction.NontaxableAmount = reader.GetDecimal("NontaxableAmount");
                                transaction.OriginatingBillingExtendedAmount = reader.GetDecimal("OriginatingBillingExtendedAmount");
                                transaction.OriginatingBillingUnitAmount = reader.GetDecimal("OriginatingBillingUnitAmount");
                                transaction.OriginatingCostExtendedAmount = reader.GetDecimal("OriginatingCostExtendedAmount");
                                transaction.OriginatingCostUnitAmount = reader.GetDecimal("OriginatingCostUnitAmount");
                                transaction.PayCodeId = reader.GetString("PayCodeID");
                                transaction.PayGroupId = reader.GetString("PayGroupID");
                                transaction.PayrollQuantity = reader.GetDecimal("PayrollQuantity");
                                transaction.ProjectId = reader.GetString("ProjectID");
                                transaction.PurchaseTaxId = reader.GetString("PurchaseTaxID");
                                // These three fields are not read from the row. Every loaded
                                // transaction starts with an empty reason code, an empty note and
                                // a respond-to number of zero.
                                transaction.ReasonCodeId = string.Empty;
                                transaction.ReasonNote = string.Empty;
                                transaction.RespondToMessageNumber = 0;
                                transaction.SubCostCategory = reader.GetShort("SubCostCategory");
                                transaction.SubCostCategoryString = reader.GetString("SubCostCategoryString");
                                transaction.TaskId = reader.GetString("TaskID");
                                transaction.TransactionDate = reader.GetDateTime("TransactionDate");
                                transaction.TransactionDescription = reader.GetString("TransactionDescription");
                                transaction.TransactionNumber = reader.GetInt("TransactionNumber");
                                // The stored short is cast straight to the TransactionType enum,
                                // and the cast value decides the exchange rate branch below.
                                transaction.TransactionType = (TransactionType)reader.GetShort("TransactionType");
                                transaction.UserDefinedCurrency1 = reader.GetDecimal("UserDefinedCurrency1");
                                transaction.UserDefinedCurrency2 = reader.GetDecimal("UserDefinedCurrency2");
                                transaction.UserDefinedDate1 = reader.GetDateTime("UserDefinedDate1").ToNullIfEmpty();
                                transaction.UserDefinedDate2 = reader.GetDateTime("UserDefinedDate2").ToNullIfEmpty();
                                transaction.UserDefinedString1 = reader.GetString("UserDefinedString1");
                                transaction.UserDefinedString2 = reader.GetString("UserDefinedString2");
                                transaction.UserId = reader.GetString("UserID");
                                transaction.VendorInvoiceNumber = reader.GetString("VendorInvoiceNumber");

                                // Project and task columns come from the same row and are told
                                // apart by their Project_ and Task_ prefixes.
                                project.ExpenseAllowed = reader.GetBoolean("Project_ExpenseAllowed");
                                project.ProjectDescription = reader.GetString("Project_ProjectDescription");
                                project.ProjectId = reader.GetString("Project_ProjectID");
                                project.ProjectNumber = reader.GetInt("Project_ProjectNumber");
                                project.TimeAllowed = reader.GetBoolean("Project_TimeAllowed");

                                task.BillingAllowed = reader.GetBoolean("Task_BillingAllowed");
                                task.DefaultBillingDescription = reader.GetString("Task_DefaultBillingDescription");
                                task.DefaultTransactionDescription = reader.GetString("Task_DefaultTransactionDescription");
                                task.ExpenseAllowed = reader.GetBoolean("Task_ExpenseAllowed");
                                task.ParentNumber = reader.GetInt("Task_ParentNumber");
                                task.ProjectId = reader.GetString("Task_ProjectID");
                                task.Sequence = reader.GetInt("Task_Sequence");
                                task.TaskDescription = reader.GetString("Task_TaskDescription");
                                task.TaskId = reader.GetString("Task_TaskID");
                                task.TaskLevel = reader.GetInt("Task_TaskLevel");
                                task.TaskNumber = reader.GetInt("Task_TaskNumber");
                                task.TimeAllowed = reader.GetBoolean("Task_TimeAllowed");

                                // An exchange rate object is built only when both conditions hold.
                                // A time transaction, or an expense whose exchange table id is
                                // blank or whitespace, leaves exchangeRate null in the response.
                                // Most fields are copied from the transaction already loaded; only
                                // the rate type id is read here.
                                if (transaction.TransactionType == TransactionType.Expense && !string.IsNullOrWhiteSpace(transaction.ExchangeTableId)) {
                                    exchangeRate = new ExchangeRate();
                                    exchangeRate.CurrencyId = transaction.CurrencyId;
                                    exchangeRate.ExchangeDateTime = transaction.ExchangeDateTime;
                                    exchangeRate.ExchangeTableId = transaction.ExchangeTableId;
                                    exchangeRate.Rate = transaction.ExchangeRate;
                                    exchangeRate.RateTypeId = reader.GetString("ExchangeRateTypeID");
                                    exchangeRate.TransactionDate = transaction.TransactionDate;
                                }

                                // The pay code rate lookup reuses this call's context and takes
                                // the task number from the joined task columns. It runs while the
                                // reader for this query is still open.
                                var payCodeRatesRequest = new GetPayCodeRatesRequest();
                                payCodeRatesRequest.Context = context;
                                payCodeRatesRequest.PayCodeId = transaction.PayCodeId;
                                payCodeRatesRequest.TaskNumber = task.TaskNumber;
                                payCodeRatesRequest.TransactionDate = transaction.TransactionDate;
                                payCodeRatesRequest.TransactionType = transaction.TransactionType;

                                var payCodeRatesResponse = GetPayCodeRates(payCodeRatesRequest);
                                // A failed lookup returns a generic message, and the lookup's own
                                // error text is not passed on.
                                if (!payCodeRatesResponse.Success) {
                                    return new GetTransactionResponse("Error retrieving Pay Code Rates record");
                                }

                                // The first rate whose IsValidForDate accepts the transaction date
                                // is kept. If none match, FirstOrDefault gives null, and
                                // "payCodeRate?.RateFound != true" is then true. So both a missing
                                // rate and a rate with RateFound false end the call with "Pay Code
                                // Rate not found".
                                payCodeRate = payCodeRatesResponse.PayCodeRates.FirstOrDefault(r => r.IsValidForDate(transaction.TransactionDate));
                                if (payCodeRate?.RateFound != true) {
                                    return new GetTransactionResponse("Pay Code Rate not found");
                                }

                            } else {
                                return new GetTransactionResponse("Transaction does not exist");
                            }
                        }
                    }
                }

                // This is reached only after a row was read and a valid pay code rate was found.
                return new GetTransactionResponse(transaction, project, task, payCodeRate, exchangeRate);
            } catch (LoginFailedException) {
                // Connection failures raised as LoginFailedException get their own message. The
                // context is already assigned here, so its login user id can be logged.
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
                return new GetTransactionResponse("Database connection failed");
            } catch (SqlException e) {
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "SqlException", e, context.LoginUserId);
                // The SQL error number is turned into the client message through
                // SqlErrors.GetMessage, so the raw exception text is not returned.
                return new GetTransactionResponse(SqlErrors.GetMessage(e.Number));
            } catch (Exception e) {
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "Exception", e, context.LoginUserId);
                return new GetTransactionResponse("Unexpected Exception");
            } finally {
                // The finally block writes "End" on every path through the main try, including the
                // early returns from inside the reader.
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Builds a week view for the context's user from a start date. It returns the per-day time
        /// and expense totals for each project/task, plus a list of recently used project/tasks.
        /// </summary>
        public GetWeekSummaryResponse TimeExpense_GetWeekSummary(GetWeekSummaryRequest getWeekSummaryRequest) {
            Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "Start");

            if (getWeekSummaryRequest == null) {
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), string.Format("GetWeekSummaryRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage), null);
                return new GetWeekSummaryResponse("GetWeekSummaryRequest is null");
            }

            DataAccessContext context;
            try {
                context = GetDataAccessContext(getWeekSummaryRequest);
            } catch (Exception e) {
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", e.Message, OperationContext.Current.RequestContext.RequestMessage), null);
                return new GetWeekSummaryResponse(string.Format("Context error: {0}", e.Message));
            }
            try {
                // Both collections start empty. If a query returns no rows, its collection goes
                // into the response empty rather than null.
                var projectTasks = new Collection<GetWeekSummaryResponse.ProjectTask>();
                var recentProjectTasks = new Collection<GetWeekSummaryResponse.RecentProjectTask>();
                // The registration flag read here is passed to both queries below.
                var registration = new Registration(context);

                using (var dataAccess = new DataAccess(context)) {
                    using (var command = dataAccess.CreateSqlCommand(TimeExpense.Sql.GetWeekSummary)) {
                        // The user comes from the context, not the request, and is sent as a
                        // string parameter with size 15.
                        command.AddString("@UserID", 15, context.UserId);
                        command.AddDateTime("@StartDate", getWeekSummaryRequest.StartDate);
                        command.AddBoolean("@EnterpriseSuiteModuleRegistered", registration.EnterpriseSuiteModuleRegistered);

                        using (var reader = command.ExecuteReader()) {
                            // These hold the project and task ids of the previous row and the
                            // group that row belongs to. They start as null, so a first row with
                            // non-null ids opens the first group.
                            string projectId = null;
                            string taskId = null;
                            GetWeekSummaryResponse.ProjectTask projectTask = null;

                            // Each row describes one day for one project/task. A new ProjectTask
                            // is started whenever the id pair changes from the previous row.
                            while (reader.Read()) {
                                var tmpProjectId = reader.GetString("ProjectID");
                                var tmpTaskId = reader.GetString("TaskID");

                                // Every row becomes its own Day, holding both the expense figures
                                // and the time figures read from that row.
                                var day = new GetWeekSummaryResponse.ProjectTask.Day();
                                day.Date = reader.GetDateTime("TransactionDate");
                                day.Expense.Count = reader.GetInt("ExpenseCount");
                                day.Expense.RejectedTransaction = reader.GetBoolean("ExpenseRejectedTransaction");
                                day.Expense.ExpenseAmount = reader.GetDecimal("ExpenseAmount");
                                day.Expense.TransactionNumber = reader.GetInt("ExpenseTransactionNumber");
                                day.Expense.TransactionOpen = reader.GetBoolean("ExpenseTransactionOpen");
                                day.Time.Count = reader.GetInt("TimeCount");
                                day.Time.RejectedTransaction = reader.GetBoolean("TimeRejectedTransaction");
                                day.Time.Hours = reader.GetDecimal("TimeAmount");
                                day.Time.TransactionNumber = reader.GetInt("TimeTransactionNumber");
                                day.Time.TransactionOpen = reader.GetBoolean("TimeTransactionOpen");

                                // Grouping compares each row only with the row before it, so it
                                // depends on the query returning all rows for a project/task next
                                // to each other. For example, rows (P1,T1), (P1,T1), (P1,T2) give
                                // two groups with 2 and 1 days. Rows (P1,T1), (P1,T2), (P1,T1)
                                // give three groups.
                                if (tmpProjectId != projectId || tmpTaskId != taskId) {
                                    projectTask = new GetWeekSummaryResponse.ProjectTask();
                                    // Descriptive fields and AllowNewTransaction are read only
                                    // from the first row of each group. Later rows in the group
                                    // add day data only.
                                    projectTask.AllowNewTransaction = reader.GetBoolean("AllowNewTransaction");
                                    projectTask.ProjectDescription = reader.GetString("ProjectDescription");
                                    projectTask.ProjectId = tmpProjectId;
                                    projectTask.TaskDescription = reader.GetString("TaskDescription");
                                    projectTask.TaskId = tmpTaskId;
                                    projectTask.TaskNumber = reader.GetInt("TaskNumber");
                                    projectTasks.Add(projectTask);
                                }

                                // The day is added to the group opened by this row or by an
                                // earlier one. The tracked ids are then updated so the next row is
                                // compared with this one.
                                projectTask.DaySummary.Add(day);
                                projectId = tmpProjectId;
                                taskId = tmpTaskId;
                            }
                        }
                    }

                    // The second query runs on the same DataAccess after the first reader and
                    // command are disposed. The request's start date is passed as
                    // @TransactionDate, and the day and count limits come from the application
                    // settings.
                    using (var command = dataAccess.CreateSqlCommand(TimeExpense.Sql.GetWeekRecentSummary)) {
                        command.AddString("@UserID", 15, context.UserId);
                        command.AddDateTime("@TransactionDate", getWeekSummaryRequest.StartDate);
                        command.AddInt("@LimitDays", DataAccess.AppSettings.RecentTransactionLimitDays);
                        command.AddInt("@LimitNumber", DataAccess.AppSettings.RecentTransactionLimitNumber);
                        command.AddBoolean("@EnterpriseSuiteModuleRegistered", registration.EnterpriseSuiteModuleRegistered);


                        using (var reader = command.ExecuteReader()) {
                            // Each row becomes one RecentProjectTask entry, with no grouping, in
                            // the order the query returns.
                            while (reader.Read()) {
                                var recentTaskSummary = new GetWeekSummaryResponse.RecentProjectTask();
                                recentTaskSummary.AllowLabor = reader.GetBoolean("AllowLabor");
                                recentTaskSummary.AllowSubcontract = reader.GetBoolean("AllowSubcontract");
                                recentTaskSummary.ProjectDescription = reader.GetString("ProjectDescription");
                                recentTaskSummary.ProjectId = reader.GetString("ProjectID");
                                recentTaskSummary.TaskDescription = reader.GetString("TaskDescription");
                                recentTaskSummary.TaskId = reader.GetString("TaskID");
                                recentTaskSummary.TaskNumber = reader.GetInt("TaskNumber");
                                recentProjectTasks.Add(recentTaskSummary);
                            }
                        }
                    }
                }

                // Both collections are returned together. A failure in either query ends in one of
                // the catch blocks, so no partial result is sent.
                return new GetWeekSummaryResponse(projectTasks, recentProjectTasks);
            } catch (LoginFailedException) {
                // These handlers follow the same order as in TimeExpense_GetTransaction: login
                // failure first, then SQL errors mapped by number, then any other exception as a
                // generic message.
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
                return new GetWeekSummaryResponse("Database connection failed");
            } catch (SqlException e) {
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "SqlException", e, context.LoginUserId);
                return new GetWeekSummaryResponse(SqlErrors.GetMessage(e.Number));
            } catch (Exception e) {
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "Exception", e, context.LoginUserId);
                return new GetWeekSummaryResponse("Unexpected Exception");
            } finally {
                // The finally block logs "End" whether the week summary succeeds or fails.
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "End");
            }
        }
    }
}
