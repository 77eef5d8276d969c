/*
 * Serves three service operations: listing a project's tasks, loading a user's profile, and
 * recording errors reported by the client. Each operation first rejects a null request, then
 * builds a DataAccessContext from the request, runs SQL through DataAccess and maps reader rows
 * onto data contracts. Failures come back as a response holding a message instead of being thrown
 * to the caller. GetTasks calls GetCompany first, because the company's ProjectSecurityEnabled
 * flag decides which task query runs. GetUser reads the user row, then pay codes, credit cards and
 * purchase taxes from the company database, and finally checks the system database for other
 * registered companies the user can reach.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using DataContracts;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

    public partial class ProjectCostService : IProjectCostService
    {
        /// <summary>
        /// Returns the tasks of getTasksRequest.ProjectNumber for the context's user, or a response
        /// built from an error message when any step fails.
        /// </summary>
        public GetTasksResponse GetTasks(GetTasksRequest getTasksRequest)
        {
            Log.Write(MethodInfo.GetCurrentMethod(), "Start");

            // A null request is logged together with the raw incoming WCF message so the payload
            // can be inspected. No login user is known yet, so null is passed as the login user
            // ID.
            if (null == getTasksRequest)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    string.Format("GetTasksRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage),
                    (string)null, // loginUserId
                    true); // logUserId

                return new GetTasksResponse("GetTasksRequest is null");
            }

            DataAccessContext context;
            // Context creation gets its own try so failures are caught before the main block. The
            // catch blocks below read context.LoginUserId, so they need a context that was
            // actually built.
            try { context = GetDataAccessContext(getTasksRequest); }
            catch (Exception exception)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    string.Format("Context error: {0}\r\n{1}", exception.Message, OperationContext.Current.RequestContext.RequestMessage),
                    (string)null, // loginUserId
                    true); // logUserId

                return new GetTasksResponse(string.Format("Context error: {0}", exception.Message));
            }

            try
            {
                Collection<Task> tasks = new Collection<Task>();

                // The GetCompany response's own message is not passed on; any failure there ends
                // in this generic text.
                GetCompanyResponse getCompanyResponse =
                    GetCompany(new Request() { Context = context });

                if (!getCompanyResponse.Success)
                {
                    return new GetTasksResponse("Error getting company info");
                }

                // No database override is given here, unlike GetUser, which passes an explicit
                // database name.
                using (DataAccess dal = new DataAccess(context, databaseOverride: null))
                {
                    // Only the hierarchy query's rows carry ParentNumber, Sequence and TaskLevel.
                    // The plain query in the else branch sets those three fields to 0 instead of
                    // reading them.
                    if (getCompanyResponse.Company.ProjectSecurityEnabled)
                    {
                        using (SqlCommand sqlCommand =
                            dal.CreateSqlCommand(Sql.GetTasksByHierarchy))
                        {
                            // Both branches bind the same two parameters; the user ID is sent as a
                            // string of size 15.
                            sqlCommand.AddString("@UserID", 15, context.UserId);
                            sqlCommand.AddInt("@ProjectNumber", getTasksRequest.ProjectNumber);

                            using (SqlDataReader reader = sqlCommand.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    Task task = new Task();

                                    task.BillingAllowed = reader.GetBoolean("BillingAllowed");
                                    task.DefaultBillingDescription = reader.GetString("DefaultBillingDescription");
                                    task.DefaultTransactionDescription = reader.GetString("DefaultTransactionDescription");
                                    task.ExpenseAllowed = reader.GetBoolean("ExpenseAllowed");
                                    task.ParentNumber = reader.GetInt("ParentNumber");
                                    task.ProjectId = reader.GetString("ProjectID");
                                    task.Sequence = reader.GetInt("Sequence");
                                    task.TaskDescription = reader.GetString("TaskDescription");
                                    task.TaskId = reader.GetString("TaskID");
                                    task.TaskLevel = reader.GetInt("TaskLevel");
                                    task.TaskNumber = reader.GetInt("TaskNumber");
                                    task.TimeAllowed = reader.GetBoolean("TimeAllowed");

                                    tasks.Add(task);
                                }
                            }
                        }
                    }
                    else
                    {
                        using (SqlCommand sqlCommand =
                            dal.CreateSqlCommand(Sql.GetTasks))
                        {
                            sqlCommand.AddString("@UserID", 15, context.UserId);
                            sqlCommand.AddInt("@ProjectNumber", getTasksRequest.ProjectNumber);

                            using (SqlDataReader reader = sqlCommand.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    Task task = new Task();

                                    task.BillingAllowed = reader.GetBoolean("BillingAllowed");
                                    task.DefaultBillingDescription = reader.GetString("DefaultBillingDescription");
                                    task.DefaultTransactionDescription = reader.GetString("DefaultTransactionDescription");
                                    task.ExpenseAllowed = reader.GetBoolean("ExpenseAllowed");
                                    // With security off, every task comes back as a flat list:
                                    // parent 0, sequence 0 and level 0.
                                    task.ParentNumber = 0;
                                    task.ProjectId = reader.GetString("ProjectID");
                                    task.Sequence = 0;
                                    task.TaskDescription = reader.GetString("TaskDescription");
                                    task.TaskId = reader.GetString("TaskID");
                                    task.TaskLevel = 0;
                                    task.TaskNumber = reader.GetInt("TaskNumber");
                                    task.TimeAllowed = reader.GetBoolean("TimeAllowed");

                                    tasks.Add(task);
                                }
                            }
                        }
                    }
                }

                // If the reader returned no rows, this still returns a success response with an
                // empty collection.
                return new GetTasksResponse(tasks);
            }
            catch (LoginFailedException)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    "Database connection failed",
                    context.LoginUserId,
                    true); // logUserId

                return new GetTasksResponse("Database connection failed");
            }
            catch (SqlException sqlException)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    "SqlException",
                    sqlException,
                    context.LoginUserId,
                    true); // logUserId

                // The SQL error number is turned into a user-facing message by
                // SqlErrors.GetMessage, so the caller sees that text and not the raw exception.
                return new GetTasksResponse(SqlErrors.GetMessage(sqlException.Number));
            }
            catch (Exception exception)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    "Exception",
                    exception,
                    context.LoginUserId,
                    true); // logUserId

                return new GetTasksResponse("Unexpected Exception");
            }
            finally
            {
                // The finally block logs "End" on every path inside the try, including the early
                // return after a failed company lookup. The null-request and context-error returns
                // happen before the try, so they log only "Start".
                Log.Write(MethodInfo.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// The public contract entry point. Passing two nulls makes the internal overload use the
        /// context's own database and user ID.
        /// </summary>
        public GetUserResponse GetUser(Request getUserRequest)
        {
            return GetUser(getUserRequest, null, null);
        }

        /// <summary>
        /// This internal overload lets other code in the service load a user from another company
        /// database, or for another user ID. Each override falls back on its own to the context
        /// value through the ?? operator below.
        /// </summary>
        internal GetUserResponse GetUser(Request getUserRequest, string databaseOverride, string userIdOverride)
        {
            Log.Write(MethodInfo.GetCurrentMethod(), "Start");

            if (null == getUserRequest)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    string.Format("GetUserRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage),
                    (string)null, // loginUserId
                    true); // logUserId

                return new GetUserResponse("GetUserRequest is null");
            }

            DataAccessContext context;
            try { context = GetDataAccessContext(getUserRequest); }
            catch (Exception exception)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    string.Format("Context error: {0}\r\n{1}", exception.Message, OperationContext.Current.RequestContext.RequestMessage),
                    (string)null, // loginUserId
                    true); // logUserId

                return new GetUserResponse(string.Format("Context error: {0}", exception.Message));
            }

            string database = databaseOverride ?? context.Database;
            string userId = userIdOverride ?? context.UserId;

            try
            {
                User user = new User();
                // Filled from the user row and used later as the key for the purchase tax query.
                // It starts empty so it has a value before the reader runs.
                string purchaseTaxClass = string.Empty;

                using (DataAccess dal = new DataAccess(context, database))
                {
                    using (SqlCommand sqlCommand =
                        dal.CreateSqlCommand(Sql.GetUser))
                    {
                        sqlCommand.AddString("@UserID", 15, userId);

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            // Only the first row is read. If there is none, the method logs and
                            // returns "User not found" with the ID it looked up. Returning from
                            // inside the using blocks still disposes the reader, the command and
                            // the connection.
                            if (reader.Read())
                            {
                                // CompanyId is taken from the database name in use, not from a
                                // column. When databaseOverride is given, it holds the override.
                                user.CompanyId = database;
                                user.CurrentPeriodBegin = reader.GetDateTime("CurrentPeriodBegin");
                                user.CurrentPeriodEnd = reader.GetDateTime("CurrentPeriodEnd");
                                user.DefaultExpenseSubCostCategory = reader.GetShort("DefaultExpenseSubCostCategory");
                                user.DefaultTimeSubCostCategory = reader.GetShort("DefaultTimeSubCostCategory");
                                user.EmailAddress = reader.GetString("EmailAddress");
                                user.ExpenseAllowed = reader.GetBoolean("ExpenseAllowed");
                                user.ExpenseAmountsEditable = reader.GetBoolean("ExpenseAmountsEditable");
                                // The integer column is cast straight to CostCategory. In C#, a
                                // value with no matching member still converts without error, so
                                // it shows up as an unnamed enum value.
                                user.ExpenseCostCategory = (CostCategory)reader.GetInt("ExpenseCostCategory");
                                user.HasRejectedTransactions = reader.GetBoolean("HasRejectedTransactions");
                                user.HasStatementTransactions = reader.GetBoolean("HasStatementTransactions");
                                user.HasUnsubmittedTransactions = reader.GetBoolean("HasUnsubmittedTransactions");
                                user.NegativeExpenseAllowed = reader.GetBoolean("NegativeExpenseAllowed");
                                user.NegativeTimeAllowed = reader.GetBoolean("NegativeTimeAllowed");
                                user.PayGroupId = reader.GetString("PayGroupID");
                                user.RateTypeId = reader.GetString("RateTypeID");
                                user.TimeBillingAmountsEditable = reader.GetBoolean("TimeBillingAmountsEditable");
                                user.TimeCostAmountsEditable = reader.GetBoolean("TimeCostAmountsEditable");
                                user.TimeCostAmountsViewable = reader.GetBoolean("TimeCostAmountsViewable");
                                user.TimeCostCategory = (CostCategory)reader.GetInt("TimeCostCategory");
                                user.TimeExpenseBillingAmountsViewable = reader.GetBoolean("TimeExpenseBillingAmountsViewable");
                                user.UserId = reader.GetString("UserID");
                                user.UserName = reader.GetString("UserName");

                                purchaseTaxClass = reader.GetString("PurchaseTaxClass");
                            }
                            else
                            {
                                string message = string.Format("User not found: {0}", userId);

                                Log.Warn(
                                    MethodInfo.GetCurrentMethod(),
                                    message,
                                    context.LoginUserId,
                                    true); // logUserId

                                return new GetUserResponse(message);
                            }
                        }
                    }

                    // A single query fetches both pay code kinds. It calls the table function with
                    // 1 and with 2, and tags each half with a PayCodeType constant so the rows can
                    // be split after the union. Because the tags differ, the union never merges a
                    // time row with an expense row. The order by puts both kinds in one PayCodeID
                    // order.
                    using (SqlCommand sqlCommand =
                        dal.CreateSqlCommand("select 1 as PayCodeType, * from dbo.pcGetUserPayCodes_TF(@UserID, 1) union select 2 as PayCodeType, * from dbo.pcGetUserPayCodes_TF(@UserID, 2) order by PayCodeID;"))
                    {
                        sqlCommand.AddString("@UserID", 15, userId);

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                PayCode payCode = new PayCode();
                                payCode.PayCodeId = reader.GetString("PayCodeID");
                                payCode.PayCodeDescription = reader.GetString("PayCodeDescription");
                                payCode.DefaultPayCode = reader.GetBoolean("DefaultPayCode");
                                // The source text is mapped by GetPayCodeSource; any unrecognised
                                // text becomes PayCodeSource.None.
                                payCode.Source = GetPayCodeSource(reader.GetString("Source"));
                                payCode.DecimalPlaces = reader.GetShort("DecimalPlaces");

                                // Tag 1 goes to TimePayCodes and tag 2 to ExpensePayCodes. The
                                // switch has no default, so any other value would be dropped, but
                                // the query above only produces 1 and 2.
                                switch (reader.GetInt("PayCodeType"))
                                {
                                    case 1:
                                        user.TimePayCodes.Add(payCode);
                                        break;

                                    case 2:
                                        user.ExpensePayCodes.Add(payCode);
                                        break;
                                }
                            }
                        }
                    }

                    // Only three fields are read for each card: the card name, the last four
                    // digits and the name on the card.
                    using (SqlCommand sqlCommand =
                        dal.CreateSqlCommand(Sql.GetUserCreditCards))
                    {
                        sqlCommand.AddString("@UserID", 15, userId);

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                CreditCard creditCard = new CreditCard()
                                {
                                    CardName = reader.GetString("CardName"),
                                    Last4 = reader.GetString("Last4"),
                                    NameOnCard = reader.GetString("NameOnCard")
                                };

                                user.CreditCards.Add(creditCard);
                            }
                        }
                    }

                    using (SqlCommand sqlCommand =
                        dal.CreateSqlCommand(Sql.GetPurchaseTaxDetail))
                    {
                        // This query is keyed by the purchase tax class read from the user row,
                        // and only the PurchaseTaxID of each row is kept.
                        sqlCommand.AddString("@PurchaseTaxClass", 15, purchaseTaxClass);

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                user.PurchaseTaxes.Add(reader.GetString("PurchaseTaxID"));
                            }
                        }
                    }
                }

                // A second DataAccess opens on the system database to read the user's company
                // list. The company-database connection has already been disposed at this point.
                using (DataAccess dal = new DataAccess(context, DataAccess.AppSettings.SystemDatabase))
                {
                    using (SqlCommand sqlCommand =
                        dal.CreateSqlCommand(Sql.GetUserCompanies))
                    {
                        sqlCommand.AddString("@UserID", 15, userId);
                        sqlCommand.AddString("@UserDefaultType_DefaultCompany", 0, string.Empty);
                        sqlCommand.AddString("@UserDefaultType_LastCompanyUsed", 0, string.Empty);

                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                string companyId = reader.GetString("CompanyID");

                                // The current database is skipped, compared without regard to
                                // case. The first other company whose Registration reports
                                // IsRegistered sets HasMultipleCompanyAccess, and break ends the
                                // scan. Example: database "a" with companies A, B and C. A is
                                // skipped, B is checked and not registered, then C is registered,
                                // so the flag is set and the loop stops. If no other company is
                                // registered, the flag keeps the value it had when User was
                                // created.
                                if (!companyId.Equals(database, StringComparison.OrdinalIgnoreCase))
                                {
                                    Registration registration = new Registration(context, companyId);
                                    if (registration.IsRegistered)
                                    {
                                        user.HasMultipleCompanyAccess = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                return new GetUserResponse(user);
            }
            catch (LoginFailedException)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    "Database connection failed",
                    context.LoginUserId,
                    true); // logUserId

                // Unlike GetTasks, this connection-failure message names the method in its text.
                return new GetUserResponse("GetUser(): Database connection failed");
            }
            catch (SqlException sqlException)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    "SqlException",
                    sqlException,
                    context.LoginUserId,
                    true); // logUserId

                // As in GetTasks, the SQL error number is mapped to a message through SqlErrors.
                return new GetUserResponse(SqlErrors.GetMessage(sqlException.Number));
            }
            catch (Exception exception)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    "Exception",
                    exception,
                    context.LoginUserId,
                    true); // logUserId

                return new GetUserResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodInfo.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Matches without regard to case. For example, "pc" or "Pc" gives PC, "upr" gives UPR, and
        /// any other text, including an empty string, gives None. A null source would make
        /// ToUpperInvariant throw; inside GetUser, the general catch would turn that into
        /// "Unexpected Exception".
        /// </summary>
        private static PayCodeSource GetPayCodeSource(string source)
        {
            switch (source.ToUpperInvariant())
            {
                case "PC": return PayCodeSource.PC;
                case "UPR": return PayCodeSource.UPR;
                default: return PayCodeSource.None;
            }
        }

        /// <summary>
        /// Records an error reported by the client. On success it returns the number produced by
        /// the error-log insert; otherwise it returns a "Logging failed" message.
        /// </summary>
        public LogClientErrorResponse LogClientError(LogClientErrorRequest logClientErrorRequest)
        {
            if (logClientErrorRequest == null)
            {
                Log.Warn(MethodInfo.GetCurrentMethod(),
                    string.Format("LogClientErrorRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage),
                    (string)null,
                    true);

                return new LogClientErrorResponse("LogClientErrorRequest is null");
            }

            // The client's message goes to the service log before the context is built. That way
            // it is kept even if the context or the database write fails later.
            Log.Warn(MethodInfo.GetCurrentMethod(), logClientErrorRequest.ErrorMessage, (string)null, true);

            DataAccessContext context;
            try { context = GetDataAccessContext(logClientErrorRequest); }
            catch (Exception exception)
            {
                Log.Warn(
                    MethodInfo.GetCurrentMethod(),
                    string.Format("Context error: {0}\r\n{1}", exception.Message, OperationContext.Current.RequestContext.RequestMessage),
                    (string)null, // loginUserId
                    true); // logUserId

                return new LogClientErrorResponse(string.Format("Context error: {0}", exception.Message));
            }

            try
            {
                // The row is written to the system database, not a company database, with fixed
                // values for version, category and product name. The user ID is sent as an empty
                // string and the error value as -1.
                using (DataAccess dal = new DataAccess(context, DataAccess.AppSettings.SystemDatabase))
                {
                    using (SqlCommand sqlCommand = dal.CreateSqlCommand(Sql.SaveErrorLog))
                    {
                        sqlCommand.AddString("@AssemblyFileVersion", 80, "18.1.2");
                        sqlCommand.AddString("@AssemblyProductVersion", 80, "2018-04-11");
                        sqlCommand.AddString("@Category", 80, "Silverlight Client");
                        sqlCommand.AddString("@ProductName", 80, "Web Suite");
                        sqlCommand.AddInt("@ErrorValue", -1);
                        sqlCommand.AddString("@UserID", 15, string.Empty);
                        sqlCommand.AddString("@ErrorMessage", -1, logClientErrorRequest.ErrorMessage);
                        sqlCommand.AddInt("@ErrorNumber");

                        // ExecuteScalar returns the first column of the first row, and the as int?
                        // cast gives null for anything that is not a boxed int, such as DBNull.
                        // For example, a scalar of 42 produces a response carrying 42, while a
                        // null result falls through to "Logging failed".
                        int? result = sqlCommand.ExecuteScalar() as int?;
                        if (result.HasValue)
                        {
                            return new LogClientErrorResponse(result.Value);
                        }
                    }
                }
            }
            catch
            {
            }

            // Reached when the scalar was not an int or when any exception was caught above.
            return new LogClientErrorResponse("Logging failed");
        }
    }
}
