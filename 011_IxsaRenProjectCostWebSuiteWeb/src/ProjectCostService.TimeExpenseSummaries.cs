/*
 * Handles four read-only time-and-expense operations: a day's transactions together with recently
 * used project tasks, the users the login may emulate, per-day totals over a date range, and
 * rejected transactions. Each method follows the same path. It logs a start line, answers a null
 * request with an error response, and builds a DataAccessContext from the request. It then opens
 * one DataAccess, runs one or two SQL commands, maps each row by column name into a data contract
 * and returns the filled collection. Errors caught after the null check come back as a response
 * carrying a message instead of a fault.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using DataContracts.TimeExpense;
    using System;
    using System.ServiceModel;
    using System.Data.SqlClient;
    using System.Collections.ObjectModel;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
    using System.Reflection;
    using IxsaRen.ProjectCost.WebSuite.DataContracts;

    public partial class ProjectCostService : IProjectCostService
    {
        #region TimeExpense
        /// <summary>
        /// Returns the caller's transactions for one date plus a list of recently used project
        /// tasks. Both lists come from two queries run over the same DataAccess, and both queries
        /// receive the same user, date and registration flag.
        /// </summary>
        public GetDaySummaryResponse TimeExpense_GetDaySummary(GetDaySummaryRequest getDaySummaryRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            // A missing request is answered with an error response rather than an exception. This
            // branch and the context-failure branch return before the try/finally below, so
            // neither writes an "End" log line.
            if (getDaySummaryRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), String.Format("GetDaySummaryRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));

                return new GetDaySummaryResponse("GetDaySummaryRequest is null");
            }

            // Declared outside the try so that the later catch blocks can read
            // context.LoginUserId. Every failure in the try below returns, so the compiler treats
            // context as assigned once the try completes.
            DataAccessContext context;
            try
            {
                // Any exception from building the context, whatever its type, is reduced to its
                // message and returned as a "Context error" response. The raw request message is
                // logged for diagnosis.
                context = GetDataAccessContext(getDaySummaryRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), String.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));

                return new GetDaySummaryResponse(String.Format("Context error: {0}", ex.Message));
            }

            try
            {
                Collection<GetDaySummaryResponse.DaySummaryTransaction> _daySummaryTransactionCollection = new Collection<GetDaySummaryResponse.DaySummaryTransaction>();
                Collection<GetDaySummaryResponse.RecentDaySummaryTransaction> _recentDaySummaryTransactionCollection = new Collection<GetDaySummaryResponse.RecentDaySummaryTransaction>();

                // Built once and read for both queries, so the day query and the recent query see
                // the same EnterpriseSuiteModuleRegistered value.
                Enterprise.Registration _e = new Enterprise.Registration(context);

                // One DataAccess serves both commands and is disposed once, after the second
                // reader closes. Each reader is disposed before the next command runs.
                using (var access = new DataAccess(context))
                {
                    using (var command = access.CreateSqlCommand(TimeExpense.Sql.GetDaySummary))
                    {
                        // Queries are filtered by context.UserId, while the log calls in the catch
                        // blocks record context.LoginUserId. The parameter is declared with a size
                        // of 15.
                        command.AddString("@UserID", 15, context.UserId);
                        command.AddDateTime("@TransactionDate", getDaySummaryRequest.Date);
                        command.AddBoolean("@EnterpriseSuiteModuleRegistered", _e.EnterpriseSuiteModuleRegistered);

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {

                                // Each row becomes one transaction. The TransactionType column is
                                // read as a short and cast to the enum, so the stored values must
                                // line up with the enum's numeric values. The column-name getters
                                // used here resolve to extension methods, because SqlDataReader's
                                // own getters take ordinals.
                                GetDaySummaryResponse.DaySummaryTransaction _daySummaryTransaction = new GetDaySummaryResponse.DaySummaryTransaction
                                {
                                    AllowLaborCostCategory = reader.GetBoolean("AllowLaborCostCategory"),
                                    AllowNewTransaction = reader.GetBoolean("AllowNewTransaction"),
                                    AllowPurchaseCostCategory = reader.GetBoolean("AllowPurchaseCostCategory"),
                                    AllowSubcontractCostCategory = reader.GetBoolean("AllowSubcontractCostCategory"),
                                    CostCategoryString = reader.GetString("CostCategoryString"),
                                    ExpenseAmount = reader.GetDecimal("ExpenseAmount"),
                                    Hours = reader.GetDecimal("Hours"),
                                    ProjectDescription = reader.GetString("ProjectDescription"),
                                    ProjectId = reader.GetString("ProjectID"),
                                    SubCostCategoryString = reader.GetString("SubCostCategoryString"),
                                    TaskDescription = reader.GetString("TaskDescription"),
                                    TaskId = reader.GetString("TaskID"),
                                    TaskNumber = reader.GetInt("TaskNumber"),
                                    TransactionDate = reader.GetDateTime("TransactionDate"),
                                    TransactionDescription = reader.GetString("TransactionDescription"),
                                    TransactionIsClosed = reader.GetBoolean("TransactionIsClosed"),
                                    TransactionIsRejected = reader.GetBoolean("TransactionIsRejected"),
                                    TransactionNumber = reader.GetInt("TransactionNumber"),
                                    TransactionType = (TransactionType)reader.GetShort("TransactionType")
                                };

                                _daySummaryTransactionCollection.Add(_daySummaryTransaction);
                            }
                        }
                    }

                    // The second query uses the same user and date and adds two limits from app
                    // settings, one in days and one in a count. These limits bound how far back
                    // and how many recent task rows come back.
                    using (var command = access.CreateSqlCommand(TimeExpense.Sql.GetDayRecentSummary))
                    {
                        command.AddString("@UserID", 15, context.UserId);
                        command.AddDateTime("@TransactionDate", getDaySummaryRequest.Date);
                        command.AddInt("@LimitDays", DataAccess.AppSettings.RecentTransactionLimitDays);
                        command.AddInt("@LimitNumber", DataAccess.AppSettings.RecentTransactionLimitNumber);
                        command.AddBoolean("@EnterpriseSuiteModuleRegistered", _e.EnterpriseSuiteModuleRegistered);

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                GetDaySummaryResponse.RecentDaySummaryTransaction _recentDaySummaryTransaction = new GetDaySummaryResponse.RecentDaySummaryTransaction
                                {
                                    AllowLaborCostCategory = reader.GetBoolean("AllowLabor"),
                                    AllowPurchaseCostCategory = reader.GetBoolean("AllowPurchase"),
                                    AllowSubcontractCostCategory = reader.GetBoolean("AllowSubcontract"),
                                    ProjectDescription = reader.GetString("ProjectDescription"),
                                    ProjectId = reader.GetString("ProjectID"),
                                    TaskDescription = reader.GetString("TaskDescription"),
                                    TaskId = reader.GetString("TaskID"),
                                    TaskNumber = reader.GetInt("TaskNumber")
                                };

                                _recentDaySummaryTransactionCollection.Add(_recentDaySummaryTransaction);
                            }
                        }
                    }
                }

                // When a query returns no rows, its collection is empty rather than null, so a day
                // with no entries still yields a successful response.
                return new GetDaySummaryResponse(_daySummaryTransactionCollection, _recentDaySummaryTransactionCollection);
            }
            catch (LoginFailedException)
            {
                // Needs its own catch ahead of the general one. It returns a fixed message so that
                // connection failures stay distinct from SQL errors.
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
                return new GetDaySummaryResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, context.LoginUserId);
                // The client receives the text that SqlErrors.GetMessage gives for the SQL Server
                // error number, not the exception message. The full exception goes only to the
                // log.
                return new GetDaySummaryResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, context.LoginUserId);
                // Anything else, including a mapping error such as a missing column or a failed
                // cast, returns a generic message. The details are logged.
                return new GetDaySummaryResponse("Unexpected Exception");
            }
            finally
            {
                // Runs after a success and after each of the three handled failures inside the
                // try, so "End" pairs with "Start" only for requests that got past context
                // creation.
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }
        #endregion TimeExpense

        #region TimeExpense
        /// <summary>
        /// The public entry point passes a null override, so the lookup runs against the database
        /// named in the caller's context.
        /// </summary>
        public GetEmulateUsersResponse TimeExpense_GetEmulateUsers(Request getEmulateUsersRequest)
        {
            return TimeExpense_GetEmulateUsers(getEmulateUsersRequest, null);
        }

        /// <summary>
        /// This overload lets code inside the assembly list emulatable users from another database.
        /// The registration check and the data access both switch to that database together.
        /// </summary>
        internal GetEmulateUsersResponse TimeExpense_GetEmulateUsers(Request getEmulateUsersRequest, string databaseOverride)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getEmulateUsersRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), String.Format("GetEmulateUsersRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));

                return new GetEmulateUsersResponse("GetEmulateUsersRequest object is null");
            }

            DataAccessContext context;
            string database;
            try
            {
                context = GetDataAccessContext(getEmulateUsersRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), String.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));

                return new GetEmulateUsersResponse(String.Format("Context error: {0}", ex.Message));
            }

            // Falls back to the context's database when no override is given. For example, an
            // override of "B" with a context database of "A" queries "B", while a null override
            // queries "A".
            database = databaseOverride ?? context.Database;

            try
            {
                Collection<EmulateUser> emulateUserCollection = new Collection<EmulateUser>();

                // Receives the same database as the DataAccess below, so the registration flag is
                // read from the database being queried.
                var r = new Enterprise.Registration(context, database);

                using (var access = new DataAccess(context, database))
                {
                    using (var command = access.CreateSqlCommand(TimeExpense.Sql.GetEmulateUsers))
                    {
                        // Unlike the other queries in this class, this one filters on LoginUserId
                        // rather than UserId. The list therefore depends on who logged in, not on
                        // the user currently selected in the context.
                        command.AddString("@LoginUserID", 15, context.LoginUserId);
                        command.AddBoolean("@EnterpriseSuiteModuleRegistered", r.EnterpriseSuiteModuleRegistered);

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Only the user ID and name columns are read. An empty result
                                // gives an empty collection, not an error.
                                EmulateUser emulateUser = new EmulateUser
                                {
                                    UserId = reader.GetString("UserID"),
                                    UserName = reader.GetString("UserName")
                                };
                                emulateUserCollection.Add(emulateUser);
                            }
                        }
                    }
                }

                return new GetEmulateUsersResponse(emulateUserCollection);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
                return new GetEmulateUsersResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, context.LoginUserId);
                return new GetEmulateUsersResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, context.LoginUserId);
                return new GetEmulateUsersResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }
        #endregion TimeExpense

        #region TimeExpense
        /// <summary>
        /// Returns one DaySummary per row of the monthly query. Each row holds time and expense
        /// totals and counts for a date within the requested range.
        /// </summary>
        public GetMonthSummaryResponse TimeExpense_GetMonthSummary(GetMonthSummaryRequest getMonthSummaryRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getMonthSummaryRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), String.Format("GetMonthSummaryRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));

                return new GetMonthSummaryResponse("GetMonthSummaryRequest is null");
            }

            DataAccessContext context;
            try
            {
                // Failures here follow the same rule as in the other methods: the exception
                // message is returned as a "Context error" response.
                context = GetDataAccessContext(getMonthSummaryRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), String.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));

                return new GetMonthSummaryResponse(String.Format("Context error: {0}", ex.Message));
            }

            try
            {
                Collection<GetMonthSummaryResponse.DaySummary> _daySummaryCollection = new Collection<GetMonthSummaryResponse.DaySummary>();

                using (var access = new DataAccess(context))
                {
                    using (var command = access.CreateSqlCommand(TimeExpense.Sql.GetMonthlySummary))
                    {
                        command.AddString("@UserID", 15, context.UserId);
                        // StartDate and EndDate pass to SQL unchanged. Nothing here checks their
                        // order or whether they fall in one calendar month, so the query alone
                        // decides the rows for a reversed or wide range.
                        command.AddDateTime("@StartDate", getMonthSummaryRequest.StartDate);
                        command.AddDateTime("@EndDate", getMonthSummaryRequest.EndDate);

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // TransactionDate fills Date, and the amount and count columns
                                // fill the matching properties. A day with no activity appears
                                // only if the query returns a row for it.
                                GetMonthSummaryResponse.DaySummary _daySummary = new GetMonthSummaryResponse.DaySummary
                                {
                                    Date = reader.GetDateTime("TransactionDate"),
                                    ExpenseAmount = reader.GetDecimal("ExpenseAmount"),
                                    ExpenseCount = reader.GetInt("ExpenseCount"),
                                    TimeAmount = reader.GetDecimal("TimeAmount"),
                                    TimeCount = reader.GetInt("TimeCount")
                                };

                                _daySummaryCollection.Add(_daySummary);
                            }
                        }
                    }
                }

                // Unlike the day summary, this method runs no registration lookup and passes no
                // registration flag to its query.
                return new GetMonthSummaryResponse(_daySummaryCollection);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
                return new GetMonthSummaryResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, context.LoginUserId);
                return new GetMonthSummaryResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, context.LoginUserId);
                return new GetMonthSummaryResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }
        #endregion TimeExpense

        #region TimeExpense
        /// <summary>
        /// Lists rejected transactions for the context's user. The only parameter is the user ID,
        /// so this code applies no date window or count limit.
        /// </summary>
        public GetRejectedTransactionsResponse TimeExpense_GetRejectedTransactions(Request getRejectedTransactionsRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");

            if (getRejectedTransactionsRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), String.Format("GetRejectedTransactionsRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));

                return new GetRejectedTransactionsResponse("GetRejectedTransactionsRequest is null");
            }

            DataAccessContext context;
            try
            {
                context = GetDataAccessContext(getRejectedTransactionsRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), String.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));

                return new GetRejectedTransactionsResponse(String.Format("Context error: {0}", ex.Message));
            }

            try
            {
                Collection<RejectedTransaction> rejectedTransactionCollection = new Collection<RejectedTransaction>();

                using (var access = new DataAccess(context))
                {
                    using (var command = access.CreateSqlCommand(TimeExpense.Sql.GetRejectedTransactions))
                    {
                        command.AddString("@UserID", 15, context.UserId);

                        // Typed as SqlDataReader here, while the other methods use var. The
                        // column-name getters work the same way in both cases.
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Each row carries its own UserId column, read alongside the
                                // project, task and transaction fields. TransactionType is cast
                                // from a short, as in the day summary.
                                RejectedTransaction rejectedTransaction = new RejectedTransaction
                                {
                                    ExpenseAmount = reader.GetDecimal("ExpenseAmount"),
                                    Hours = reader.GetDecimal("Hours"),
                                    ProjectDescription = reader.GetString("ProjectDescription"),
                                    ProjectId = reader.GetString("ProjectID"),
                                    TaskDescription = reader.GetString("TaskDescription"),
                                    TaskId = reader.GetString("TaskID"),
                                    TaskNumber = reader.GetInt("TaskNumber"),
                                    TransactionDate = reader.GetDateTime("TransactionDate"),
                                    TransactionDescription = reader.GetString("TransactionDescription"),
                                    TransactionNumber = reader.GetInt("TransactionNumber"),
                                    TransactionType = (TransactionType)reader.GetShort("TransactionType"),
                                    UserId = reader.GetString("UserID")
                                };
                                rejectedTransactionCollection.Add(rejectedTransaction);
                            }
                        }
                    }
                }

                // Returns the collection of rejected transactions, which is empty when the user
                // has none.
                return new GetRejectedTransactionsResponse(rejectedTransactionCollection);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
                return new GetRejectedTransactionsResponse("Database connection failed");
            }
            catch (SqlException ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, context.LoginUserId);
                // SQL errors are translated by number here exactly as in the other methods. A
                // maintainer who adds an error number must handle it in SqlErrors, not here.
                return new GetRejectedTransactionsResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, context.LoginUserId);
                return new GetRejectedTransactionsResponse("Unexpected Exception");
            }
            finally
            {
                // As in the other methods, this "End" line is written only once the request has
                // passed the null check and context creation.
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }
        #endregion TimeExpense

    }
}
