/*
 * Serves three time and expense operations: a weekly summary across the caller's registered
 * companies, saving card statement transactions by import or update, and submitting transactions
 * by number with a submission time. Each method logs start, rejects a null request, builds a data
 * access context from the request, and runs SQL commands through DataAccess. LoginFailedException,
 * SqlException and any other exception are turned into error responses rather than rethrown. The
 * summary first reads companies from the system database and then opens one DataAccess per
 * registered company. Both save methods open a single DataAccess with a null second argument.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.TimeExpense;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    public partial class ProjectCostService : IProjectCostService
    {
        #region Service Contract Methods

        #region T & E

        #region Read

        /// <summary>
        /// Works in two phases. It first collects the registered companies returned for the user.
        /// It then runs the week summary query once per company, folding consecutive rows into
        /// project/task entries, each holding one Day per row. Companies whose query returns no
        /// rows are left out of the response.
        /// </summary>
        public GetWeekSummaryAllCompaniesResponse TimeExpense_GetWeekSummaryAllCompanies(GetWeekSummaryRequest getWeekSummaryAllCompaniesRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            // Checked before building the context, which needs the request. The raw incoming
            // message is logged so a malformed call can be traced.
            if (getWeekSummaryAllCompaniesRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetWeekSummaryAllCompaniesRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
                return new GetWeekSummaryAllCompaniesResponse("GetWeekSummaryAllCompaniesRequest is null");
            }

            // Declared outside both try blocks so the later catch handlers can log LoginUserId. It
            // is always assigned when they run, because a context failure returns before the
            // second try.
            DataAccessContext dataAccessContext;

            try
            {
                dataAccessContext = GetDataAccessContext(getWeekSummaryAllCompaniesRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
                return new GetWeekSummaryAllCompaniesResponse(string.Format("Context error: {0}", ex.Message));
            }

            try
            {
                // Keyed by CompanyID, so a CompanyID appearing twice in the result makes Add
                // throw; the general catch below then returns "Unexpected Exception".
                Dictionary<string, string> registeredCompanies = new Dictionary<string, string>();
                Collection <GetWeekSummaryAllCompaniesResponse.Company > companies = new Collection<GetWeekSummaryAllCompaniesResponse.Company>();

                //get registered (licensed) companies associated with the user
                using (DataAccess dataAccess = new DataAccess(dataAccessContext, DataAccess.AppSettings.SystemDatabase))
                {
                    using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.GetUserCompanies))
                    {
                        sqlCommand.AddString("@UserID", 15, dataAccessContext.UserId);

                        // Both parameters are passed empty; only CompanyID and CompanyName are
                        // read from the result.
                        sqlCommand.AddString("@UserDefaultType_DefaultCompany", 0, string.Empty);
                        sqlCommand.AddString("@UserDefaultType_LastCompanyUsed", 0, string.Empty);

                        using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            while (sqlDataReader.Read())
                            {
                                string companyId = sqlDataReader.GetString("CompanyID");
                                string companyName = sqlDataReader.GetString("CompanyName");

                                // A Registration is built per row only to test IsRegistered, so
                                // unregistered companies are dropped before any per-company query
                                // runs.
                                Registration registration = new Registration(dataAccessContext, companyId);
                                if (registration.IsRegistered)
                                {
                                    registeredCompanies.Add(companyId, companyName);
                                }
                            }
                        }
                    }
                }

                //get summary data for each registered company
                foreach (var registeredCompany in registeredCompanies.OrderBy(c => c.Value))
                {
                    // Companies are visited in ascending name order (OrderBy on the dictionary
                    // value), which fixes the order of sections in the response. Registration is
                    // built again here because its EnterpriseSuiteModuleRegistered flag feeds the
                    // summary query.
                    Registration registration = new Registration(dataAccessContext, registeredCompany.Key);

                    //add a company section to the response
                    GetWeekSummaryAllCompaniesResponse.Company company = new GetWeekSummaryAllCompaniesResponse.Company(registeredCompany.Value);

                    // The second argument, which above was the system database setting, is here
                    // the company ID, so each summary query runs under that company's key.
                    using (DataAccess dataAccess = new DataAccess(dataAccessContext, registeredCompany.Key))
                    {
                        using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Web.TimeExpense.Sql.GetWeekSummary))
                        {
                            sqlCommand.AddString("@UserID", 15, dataAccessContext.UserId);
                            // The request's StartDate is passed unchanged; the week's range is
                            // left to the query.
                            sqlCommand.AddDateTime("@StartDate", getWeekSummaryAllCompaniesRequest.StartDate);
                            sqlCommand.AddBoolean("@EnterpriseSuiteModuleRegistered", registration.EnterpriseSuiteModuleRegistered);

                            using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                            {
                                // Grouping compares each row only with the previous one, so rows
                                // for the same project and task must arrive adjacent. For example,
                                // rows (P1,T1,Mon), (P1,T1,Tue), (P1,T2,Mon) give two entries, the
                                // first with two days. Non-adjacent rows for P1,T1 would produce a
                                // second entry with the same IDs.
                                string currentProjectId = null;
                                string currentTaskId = null;
                                GetWeekSummaryResponse.ProjectTask currentProjectTask = null;

                                while (sqlDataReader.Read())
                                {
                                    string projectId = sqlDataReader.GetString("ProjectID");
                                    string taskId = sqlDataReader.GetString("TaskID");

                                    // Each row is one day for the current project and task, and
                                    // carries both the time and the expense figures for that day.
                                    GetWeekSummaryResponse.ProjectTask.Day day = new GetWeekSummaryResponse.ProjectTask.Day();

                                    day.Date = sqlDataReader.GetDateTime("TransactionDate");

                                    day.Expense.Count = sqlDataReader.GetInt("ExpenseCount");
                                    day.Expense.RejectedTransaction = sqlDataReader.GetBoolean("ExpenseRejectedTransaction");
                                    day.Expense.ExpenseAmount = sqlDataReader.GetDecimal("ExpenseAmount");
                                    day.Expense.TransactionNumber = sqlDataReader.GetInt("ExpenseTransactionNumber");
                                    day.Expense.TransactionOpen = sqlDataReader.GetBoolean("ExpenseTransactionOpen");

                                    day.Time.Count = sqlDataReader.GetInt("TimeCount");
                                    day.Time.RejectedTransaction = sqlDataReader.GetBoolean("TimeRejectedTransaction");
                                    // The TimeAmount column is stored as Hours.
                                    day.Time.Hours = sqlDataReader.GetDecimal("TimeAmount");
                                    day.Time.TransactionNumber = sqlDataReader.GetInt("TimeTransactionNumber");
                                    day.Time.TransactionOpen = sqlDataReader.GetBoolean("TimeTransactionOpen");

                                    // A new entry starts whenever the project or the task differs
                                    // from the previous row's.
                                    if (!(currentProjectId == projectId && currentTaskId == taskId))
                                    {
                                        currentProjectTask = new GetWeekSummaryResponse.ProjectTask();

                                        // Task-level fields come from the first row of each group;
                                        // later rows' values in these columns are not read.
                                        currentProjectTask.AllowNewTransaction = sqlDataReader.GetBoolean("AllowNewTransaction");

                                        currentProjectTask.ProjectDescription = sqlDataReader.GetString("ProjectDescription");
                                        currentProjectTask.ProjectId = projectId;

                                        currentProjectTask.TaskDescription = sqlDataReader.GetString("TaskDescription");
                                        currentProjectTask.TaskId = taskId;
                                        currentProjectTask.TaskNumber = sqlDataReader.GetInt("TaskNumber");

                                        // The entry is added to the company before its days are
                                        // filled, so days appended to it below still end up in the
                                        // response.
                                        company.ProjectTaskSummaries.Add(currentProjectTask);
                                    }

                                    currentProjectTask.DaySummary.Add(day);

                                    // Remembered for the comparison on the next row.
                                    currentProjectId = projectId;
                                    currentTaskId = taskId;
                                }
                            }
                        }
                    }

                    // filter out the Company section if we got no time/expense data
                    if (company.ProjectTaskSummaries.Count > 0)
                    {
                        // A registered company with no rows for the week gets no section at all.
                        companies.Add(company);
                    }
                }

                // If no company has data, the response carries an empty collection, not an error.
                return new GetWeekSummaryAllCompaniesResponse(companies);
            }
            catch (LoginFailedException)
            {
                // Catches run from specific to general, so a failed database login and SQL errors
                // get their own messages before the catch-all.
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
                return new GetWeekSummaryAllCompaniesResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId);
                // The client receives the message SqlErrors maps from the error number, not the
                // raw exception text.
                return new GetWeekSummaryAllCompaniesResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId);
                return new GetWeekSummaryAllCompaniesResponse("Unexpected Exception");
            }
            finally
            {
                // Runs on every exit from the second try, including returns. The earlier returns
                // for a null request or context error log no "End".
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        #endregion Read

        #region Save

        #region SaveStatementTransactions

        /// <summary>
        /// Action selects import or update. Each action uses one command, reused per transaction
        /// with its parameters cleared and re-added. Rows run one ExecuteNonQuery at a time, so a
        /// SqlException partway through returns an error after earlier rows have already been
        /// executed.
        /// </summary>
        public Response TimeExpense_SaveStatementTransactions(SaveStatementTransactionsRequest saveStatementTransactionsRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (saveStatementTransactionsRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("SaveStatementTransactionsRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
                return new Response("SaveStatementTransactionsRequest is null");
            }

            DataAccessContext dataAccessContext;

            try
            {
                dataAccessContext = GetDataAccessContext(saveStatementTransactionsRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
                return new Response(string.Format("Context error: {0}", ex.Message));
            }

            try
            {
                // The second argument is null here, unlike the summary's system database setting
                // or company ID.
                using (DataAccess dataAccess = new DataAccess(dataAccessContext, null))
                {
                    switch (saveStatementTransactionsRequest.Action)
                    {
                        case SaveStatementTransactionsAction.Import:
                            using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Web.TimeExpense.Sql.ImportStatementTransaction))
                            {
                                // An empty list runs nothing and still returns success; a null
                                // list makes foreach throw and ends in "Unexpected Exception".
                                foreach (StatementTransaction importedStatementTransaction in saveStatementTransactionsRequest.StatementTransactions)
                                {
                                    // Parameters are re-added every pass, so without Clear the
                                    // second transaction would add duplicate parameter names to
                                    // the same command.
                                    sqlCommand.Parameters.Clear();

                                    #region Add Parameters

                                    // String sizes set the declared parameter lengths, such as 15
                                    // for account type and 4 for Last4.
                                    sqlCommand.AddString("@AccountType", 15, importedStatementTransaction.AccountType);

                                    sqlCommand.AddString("@BillingDescription", 500, importedStatementTransaction.BillingDescription);

                                    sqlCommand.AddString("@FinancialInstitution", 80, importedStatementTransaction.FinancialInstitution);

                                    sqlCommand.AddBoolean("@IsCredit", importedStatementTransaction.IsCredit);

                                    sqlCommand.AddString("@Last4", 4, importedStatementTransaction.Last4);

                                    // Both dates are converted with GetDate before binding.
                                    sqlCommand.AddDateTime("@PostedDate", importedStatementTransaction.PostedDate.GetDate());

                                    sqlCommand.AddDecimal("@TransactionAmount", importedStatementTransaction.TransactionAmount);

                                    sqlCommand.AddDateTime("@TransactionDate", importedStatementTransaction.TransactionDate.GetDate());

                                    sqlCommand.AddString("@TransactionDescription", 60, importedStatementTransaction.TransactionDescription);

                                    // Import sends both TransactionID and TransactionIDHash, while
                                    // update sends only the hash alongside UserID.
                                    sqlCommand.AddString("@TransactionID", 255, importedStatementTransaction.TransactionId);

                                    sqlCommand.AddString("@TransactionIDHash", 64, importedStatementTransaction.TransactionIdHash);

                                    sqlCommand.AddString("@TransactionType", 15, importedStatementTransaction.TransactionType);

                                    // The user comes from the context, not from the transaction,
                                    // so every row is saved under the caller.
                                    sqlCommand.AddString("@UserID", 15, dataAccessContext.UserId);
                                        #endregion Add Parameters

                                    sqlCommand.ExecuteNonQuery();
                                }
                            }
                            break;
                        // Update sends a different column set: card details, project and task
                        // assignment and the Exclude flag, but no amounts or dates.
                        case SaveStatementTransactionsAction.Update:
                            using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Web.TimeExpense.Sql.UpdateStatementTransaction))
                            {
                                foreach (StatementTransaction statementTransaction in saveStatementTransactionsRequest.StatementTransactions)
                                {
                                    sqlCommand.Parameters.Clear();

                                    #region Add Parameters

                                    sqlCommand.AddString("@BillingDescription", 500, statementTransaction.BillingDescription);
                                    sqlCommand.AddString("@CardName", 15, statementTransaction.CardName);
                                    sqlCommand.AddBoolean("@Exclude", statementTransaction.Exclude);
                                    sqlCommand.AddString("@FinancialInstitution", 80, statementTransaction.FinancialInstitution);
                                    sqlCommand.AddBoolean("@IsUserImported", statementTransaction.IsUserImported);
                                    sqlCommand.AddString("@Last4", 4, statementTransaction.Last4);
                                    sqlCommand.AddString("@NameOnCard", 40, statementTransaction.NameOnCard);
                                    sqlCommand.AddString("@ProjectID", 20, statementTransaction.ProjectId);
                                    sqlCommand.AddString("@TaskID", 20, statementTransaction.TaskId);
                                    sqlCommand.AddString("@TransactionDescription", 60, statementTransaction.TransactionDescription);
                                    sqlCommand.AddString("@TransactionIDHash", 64, statementTransaction.TransactionIdHash);
                                    sqlCommand.AddString("@UserID", 15, dataAccessContext.UserId);

                                    #endregion Add Parameters

                                    sqlCommand.ExecuteNonQuery();
                                }
                            }
                            break;
                        default:
                            // Any other Action value logs the raw request and returns an error;
                            // the using block still disposes the DataAccess.
                            Log.Warn(MethodBase.GetCurrentMethod(), string.Format("SaveStatementTransactionsRequest.Action is invalid\r\n{0}", OperationContext.Current.RequestContext.RequestMessage), dataAccessContext.LoginUserId);
                            return new Response("SaveStatementTransactionsRequest.Action is invalid");
                    }
                }

                // Reached only after every transaction for the chosen action has executed without
                // throwing.
                return new Response();
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
                return new Response("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId);
                return new Response(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId);
                return new Response("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        #endregion SaveStatementTransactions

        #region SaveSubmissionTransactions

        /// <summary>
        /// Rejects a SubmissionDateTime more than 25 hours away from server time, then runs the
        /// submission command once per transaction number. A single parameter object is reused,
        /// with only its value changing on each pass.
        /// </summary>
        public Response TimeExpense_SaveSubmissionTransactions(SaveSubmissionTransactionsRequest saveSubmissionTransactionsRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (saveSubmissionTransactionsRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("SaveSubmissionTransactionsRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
                return new Response("SaveSubmissionTransactionsRequest is null");
            }

            DataAccessContext dataAccessContext;

            try
            {
                dataAccessContext = GetDataAccessContext(saveSubmissionTransactionsRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
                return new Response(string.Format("Context error: {0}", ex.Message));
            }

            // Server local time, converted with ToUnspecifiedKind, is the base for the window
            // check against the client's value.
            DateTime serverDateTime = DateTime.Now.ToUnspecifiedKind();

            // Window is 25 hours each way, boundaries included. With server time 10:00, values
            // from 09:00 the day before to 11:00 the day after are accepted; 11:01 the next day is
            // rejected.
            if (saveSubmissionTransactionsRequest.SubmissionDateTime > serverDateTime.AddHours(25) ||
                saveSubmissionTransactionsRequest.SubmissionDateTime < serverDateTime.AddHours(-25))
            {
                Log.Warn(MethodBase.GetCurrentMethod(), string.Format("SubmissionDateTime is out of range: {0}; Current Server DateTime: {1}", saveSubmissionTransactionsRequest.SubmissionDateTime, serverDateTime), dataAccessContext.LoginUserId);
                return new Response(string.Format("Submission Date & Time is out of range: {0}", saveSubmissionTransactionsRequest.SubmissionDateTime));
            }

            try
            {
                using (DataAccess dataAccess = new DataAccess(dataAccessContext, null))
                {
                    using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Web.TimeExpense.Sql.SaveSubmissionTransaction))
                    {
                        // The same submission time is bound once and applies to every transaction
                        // number in the loop.
                        sqlCommand.AddDateTime("@SubmissionDateTime", saveSubmissionTransactionsRequest.SubmissionDateTime);

                        // Created and added once; unlike the statement loops, parameters are not
                        // cleared, and only Value changes per pass.
                        SqlParameter sqlParameter = new SqlParameter("@TransactionNumber", SqlDbType.Int) { Direction = ParameterDirection.Input };

                        sqlCommand.Parameters.Add(sqlParameter);

                        // An empty list executes nothing and returns success. Numbers are executed
                        // in list order, so an SqlException partway through leaves earlier numbers
                        // already executed.
                        foreach (int transactionNumber in saveSubmissionTransactionsRequest.TransactionNumbers)
                        {
                            sqlParameter.Value = transactionNumber;

                            sqlCommand.ExecuteNonQuery();
                        }

                        // Returning inside the using blocks still disposes the command and
                        // DataAccess before the finally below logs "End".
                        return new Response();
                    }
                }
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
                return new Response("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId);
                return new Response(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId);
                return new Response("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        #endregion SaveSubmissionTransactions



        #endregion Save

        #endregion T & E

        #endregion Service Contract Methods
    }
}
