/*
 * Serves three approval reads of a WCF service that requires ASP.NET compatibility mode, each
 * turning a request into result lists sent back in a response object. Each method takes the same
 * path: log Start, reject a null request, build a DataAccessContext, open one DataAccess, run its
 * commands one after another, then look up the pay group for each distinct PayGroupId found among
 * the transactions. Failures are caught and returned as a response built from a message string,
 * with the login user id written to the log. All three share the summary-transactions query and
 * differ in the status values they bind and in the lists they read before it.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using Request = IxsaRen.ProjectCost.WebSuite.DataContracts.Request;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    [DesignerCategory("Code")]
    [ToolboxItem(false)]
    [ServiceBehavior(Namespace = "http://approvals.example/WebSuite/Service/2015/02")]
    public partial class ProjectCostService : IProjectCostService
    {
        /// <summary>
        /// Returns the customers for the login user, the summary transactions and the pay groups
        /// those transactions use. The customer and transaction rows are read independently, and
        /// only the CustomerNumber on each ties them together.
        /// </summary>
        public GetCustomerListResponse Approval_GetCustomerList(DataContracts.Request getCustomerListRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");
            // A null request gets an error response rather than a fault, and the raw incoming
            // message is written to the log for diagnosis.
            if (getCustomerListRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    string.Format("GetCustomerListRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage));
                return new GetCustomerListResponse("GetCustomerListRequest is null");
            }
            DataAccessContext databaseContext;
            // Building the context has its own try so that a failure returns before
            // databaseContext is used; the catch blocks further down read
            // databaseContext.LoginUserId and rely on it being assigned.
            try
            {
                databaseContext = GetDataAccessContext(getCustomerListRequest);
            }
            catch (Exception e)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    string.Format("Context error: {0}\r\n{1}", e.Message, OperationContext.Current.RequestContext.RequestMessage));
                // The exception message is passed back to the caller inside the response text.
                return new GetCustomerListResponse(string.Format("Context error: {0}", e.Message));
            }
            try
            {
                // The result collections are created outside the using blocks because they are
                // handed to the response after the DataAccess has been disposed.
                var customers = new Collection<Customer>();
                var transactions = new Collection<Transaction>();
                var payGroups = new Collection<DataContracts.PayGroup>();
                using (var dataAccess = new DataAccess(databaseContext))
                {
                    // Each command and reader has its own using, so the customer reader is closed
                    // before the transaction command runs.
                    using (var sqlCommand = dataAccess.CreateSqlCommand(IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetCustomerList))
                    {
                        // The login user id from the context is bound as a string parameter
                        // declared with size 15.
                        sqlCommand.AddString("@ProcessUserID", 15, databaseContext.LoginUserId);
                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            // A query with no rows leaves customers empty, and that empty list is
                            // returned without error.
                            while (reader.Read())
                            {
                                var customer = new Customer();
                                customer.CustomerId = reader.GetString("CustomerID");
                                customer.CustomerName = reader.GetString("CustomerName");
                                customer.CustomerNumber = reader.GetInt("CustomerNumber");
                                customers.Add(customer);
                            }
                        }
                    }
                    // The same summary query text is used by all three methods. Here the billing
                    // pair is bound to the fixed values 1 and 4 and the cost pair to 0 and 0. The
                    // hierarchy method binds the request's status to all four slots, and the
                    // rejection method binds 2 and 3 to both pairs.
                    using (var sqlCommand = dataAccess.CreateSqlCommand(IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetSummaryTransactions))
                    {
                        sqlCommand.AddString("@ProcessUserID", 15, databaseContext.LoginUserId);
                        sqlCommand.AddInt("@BillingWorkflowStatus1", 1);
                        sqlCommand.AddInt("@BillingWorkflowStatus2", 4);
                        sqlCommand.AddInt("@CostWorkflowStatus1", 0);
                        sqlCommand.AddInt("@CostWorkflowStatus2", 0);
                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var transaction = new Transaction();
                                // The short column is cast straight to the enum, and C# does no
                                // range check. A stored value with no named WorkflowStatus member
                                // still lands in the property as a bare number.
                                transaction.BillingWorkflowStatus = (DataContracts.WorkflowStatus) reader.GetShort("BillingWorkflowStatus");
                                transaction.CostWorkflowStatus = (DataContracts.WorkflowStatus) reader.GetShort("CostWorkflowStatus");
                                transaction.CustomerNumber = reader.GetInt("CustomerNumber");
                                transaction.LinkedTransactionNumber = reader.GetInt("LinkedTransactionNumber");
                                transaction.MyRejection = reader.GetBoolean("MyRejection");
                                transaction.PayGroupId = reader.GetString("PayGroupID");
                                transaction.TaskNumber = reader.GetInt("TaskNumber");
                                transaction.TransactionDate = reader.GetDateTime("TransactionDate");
                                transaction.TransactionNumber = reader.GetInt("TransactionNumber");
                                transaction.TransactionType = (DataContracts.TransactionType) reader.GetShort("TransactionType");
                                transaction.UserNumber = reader.GetInt("UserNumber");
                                transactions.Add(transaction);
                            }
                        }
                    }
                    // Grouping by PayGroupId means GetPayGroup runs once per distinct id rather
                    // than once per row; for example, ids A, A, B give two lookups. A null
                    // PayGroupId forms its own group, so GetPayGroup is then asked for a null id.
                    foreach (var groupOfPayGroups in transactions.GroupBy(t => t.PayGroupId))
                    {
                        // The lookup goes through the service's own GetPayGroup method and passes
                        // it the context that was already built, not the open DataAccess.
                        var payGroupResult = GetPayGroup(new DataContracts.GetPayGroupRequest
                        {
                            Context = databaseContext,
                            PayGroupId = groupOfPayGroups.Key,
                        });
                        // A failed lookup is dropped without logging, so payGroups can hold fewer
                        // entries than there are distinct ids, and the method still returns the
                        // data response.
                        if (payGroupResult.Success)
                        {
                            payGroups.Add(payGroupResult.PayGroup);
                        }
                    }
                }
                // Customers and transactions keep the row order returned by their queries.
                return new GetCustomerListResponse(customers, transactions, payGroups);
            }
            catch (LoginFailedException)
            {
                // A LoginFailedException from any step inside the try produces a fixed message;
                // the exception text is neither logged nor returned.
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed",
                    databaseContext.LoginUserId);
                return new GetCustomerListResponse("Database connection failed");
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", e,
                    databaseContext.LoginUserId);
                // The client gets the text that SqlErrors gives for the SQL Server error number,
                // not the exception message. The full exception goes only to the log.
                return new GetCustomerListResponse(SqlErrors.GetMessage(e.Number));
            }
            catch (Exception e)
            {
                // Any other exception is logged with its details but reported to the caller only
                // as a generic message.
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", e, databaseContext.LoginUserId);
                return new GetCustomerListResponse("Unexpected Exception");
            }
            finally
            {
                // The finally runs on every path that enters the data try, including each catch.
                // The two early returns above log Start without a matching End.
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Returns the user hierarchy, the task hierarchy and the summary transactions, all
        /// filtered by the single WorkflowStatus in the request, plus the pay groups those
        /// transactions use.
        /// </summary>
        public GetHierarchyResponse Approval_GetHierarchy(GetHierarchyRequest getHierarchyRequest)
        {
            Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "Start");
            if (getHierarchyRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    string.Format("GetHierarchyRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage));
                return new GetHierarchyResponse("GetHierarchyRequest is null");
            }
            DataAccessContext databaseContext;
            try
            {
                // The context is built from the hierarchy request the same way as for the plain
                // request type, and failures are handled the same way.
                databaseContext = GetDataAccessContext(getHierarchyRequest);
            }
            catch (Exception e)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    string.Format("Context error: {0}\r\n{1}", e.Message, OperationContext.Current.RequestContext.RequestMessage));
                return new GetHierarchyResponse(string.Format("Context error: {0}", e.Message));
            }
            try
            {
                var userHierarchyNodes = new Collection<HierarchyNode>();
                var taskHierarchyNodes = new Collection<HierarchyNode>();
                var payGroups = new Collection<DataContracts.PayGroup>();
                var transactions = new Collection<Transaction>();
                using (var dataAccess = new DataAccess(databaseContext))
                {
                    using (var sqlCommand = dataAccess.CreateSqlCommand(IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetUserHierarchy))
                    {
                        sqlCommand.AddString("@ProcessUserID", 15, databaseContext.LoginUserId);
                        // The request's WorkflowStatus is converted to its integer value and bound
                        // to both the billing and the cost parameter, so the two filters always
                        // get the same number.
                        sqlCommand.AddInt("@BillingWorkflowStatus", (int) getHierarchyRequest.WorkflowStatus);
                        sqlCommand.AddInt("@CostWorkflowStatus", (int) getHierarchyRequest.WorkflowStatus);
                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var node = new HierarchyNode();
                                // HierarchyType is not read from the row. It is set by the query
                                // this loop belongs to: User here and Task in the next block.
                                node.HierarchyType = HierarchyType.User;
                                node.NodeDescription = reader.GetString("NodeDescription");
                                node.NodeId = reader.GetString("NodeId");
                                node.NodeNumber = reader.GetInt("NodeNumber");
                                node.NodeType = reader.GetShort("NodeType");
                                node.ParentNodeNumber = reader.GetInt("ParentNodeNumber");
                                node.Sequence = reader.GetInt("Sequence");
                                userHierarchyNodes.Add(node);
                            }
                        }
                    }
                    // The task hierarchy is read only after the user reader has been disposed,
                    // using the same user id and status bindings.
                    using (var sqlCommand = dataAccess.CreateSqlCommand(IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetTaskHierarchy))
                    {
                        sqlCommand.AddString("@ProcessUserID", 15, databaseContext.LoginUserId);
                        sqlCommand.AddInt("@BillingWorkflowStatus", (int) getHierarchyRequest.WorkflowStatus);
                        sqlCommand.AddInt("@CostWorkflowStatus", (int) getHierarchyRequest.WorkflowStatus);
                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var node = new HierarchyNode();
                                node.HierarchyType = HierarchyType.Task;
                                node.NodeDescription = reader.GetString("NodeDescription");
                                node.NodeId = reader.GetString("NodeId");
                                node.NodeNumber = reader.GetInt("NodeNumber");
                                node.NodeType = reader.GetShort("NodeType");
                                node.ParentNodeNumber = reader.GetInt("ParentNodeNumber");
                                node.Sequence = reader.GetShort("Sequence");
                                taskHierarchyNodes.Add(node);
                            }
                        }
                    }
                    using (var sqlCommand = dataAccess.CreateSqlCommand(IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetSummaryTransactions))
                    {
                        sqlCommand.AddString("@ProcessUserID", 15, databaseContext.LoginUserId);
                        // All four status slots get the same value. With a request status whose
                        // integer value is 2, the billing pair is bound as 2 and 2 and the cost
                        // pair as 2 and 2.
                        sqlCommand.AddInt("@BillingWorkflowStatus1", (int) getHierarchyRequest.WorkflowStatus);
                        sqlCommand.AddInt("@BillingWorkflowStatus2", (int) getHierarchyRequest.WorkflowStatus);
                        sqlCommand.AddInt("@CostWorkflowStatus1", (int) getHierarchyRequest.WorkflowStatus);
                        sqlCommand.AddInt("@CostWorkflowStatus2", (int) getHierarchyRequest.WorkflowStatus);
                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var transaction = new Transaction();
                                transaction.BillingWorkflowStatus = (DataContracts.WorkflowStatus) reader.GetShort("BillingWorkflowStatus");
                                transaction.CostWorkflowStatus = (DataContracts.WorkflowStatus) reader.GetShort("CostWorkflowStatus");
                                transaction.CustomerNumber = reader.GetInt("CustomerNumber");
                                transaction.LinkedTransactionNumber = reader.GetInt("LinkedTransactionNumber");
                                transaction.MyRejection = reader.GetBoolean("MyRejection");
                                transaction.PayGroupId = reader.GetString("PayGroupID");
                                transaction.TaskNumber = reader.GetInt("TaskNumber");
                                transaction.TransactionDate = reader.GetDateTime("TransactionDate");
                                transaction.TransactionNumber = reader.GetInt("TransactionNumber");
                                transaction.TransactionType = (DataContracts.TransactionType) reader.GetShort("TransactionType");
                                transaction.UserNumber = reader.GetInt("UserNumber");
                                transactions.Add(transaction);
                            }
                        }
                    }
                    // Pay groups are gathered as in the customer list: one lookup per distinct
                    // PayGroupId, with failed lookups skipped.
                    foreach (var groupOfPayGroups in transactions.GroupBy(t => t.PayGroupId))
                    {
                        var payGroupResult = GetPayGroup(new DataContracts.GetPayGroupRequest
                        {
                            PayGroupId = groupOfPayGroups.Key,
                            Context = databaseContext,
                        });
                        if (payGroupResult.Success)
                        {
                            payGroups.Add(payGroupResult.PayGroup);
                        }
                    }
                }
                // The constructor arguments are in this order: user nodes, task nodes,
                // transactions, pay groups.
                return new GetHierarchyResponse(userHierarchyNodes, taskHierarchyNodes, transactions,
                    payGroups);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed",
                    databaseContext.LoginUserId);
                return new GetHierarchyResponse("Database connection failed");
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", e,
                    databaseContext.LoginUserId);
                // As in the other methods, the client sees only the mapped SQL error message,
                // while the exception and user id go to the log.
                return new GetHierarchyResponse(SqlErrors.GetMessage(e.Number));
            }
            catch (Exception e)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", e, databaseContext.LoginUserId);
                return new GetHierarchyResponse("Unexpected Exception");
            }
            finally
            {
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Returns the summary transactions for the fixed status pair 2 and 3 on both billing and
        /// cost, plus the pay groups they reference. Unlike the other two methods, it reads no
        /// customer or hierarchy list first.
        /// </summary>
        public GetRejectionSummaryTransactionsResponse Approval_GetRejectionSummaryTransactions(DataContracts.Request getRejectionSummaryTransactionsRequest)
        {
            Log.Write(MethodBase.GetCurrentMethod(), "Start");
            if (getRejectionSummaryTransactionsRequest == null)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    string.Format("GetRejectionSummaryTransactionsRequest is null\r\n{0}",
                        OperationContext.Current.RequestContext.RequestMessage));
                return new GetRejectionSummaryTransactionsResponse("GetRejectionSummaryTransactionsRequest is null");
            }
            DataAccessContext databaseContext;
            try
            {
                // An exception from GetDataAccessContext becomes a Context error response and the
                // method goes no further.
                databaseContext = GetDataAccessContext(getRejectionSummaryTransactionsRequest);
            }
            catch (Exception e)
            {
                Log.Warn(MethodBase.GetCurrentMethod(),
                    string.Format("Context error: {0}\r\n{1}", e.Message, OperationContext.Current.RequestContext.RequestMessage));
                return new GetRejectionSummaryTransactionsResponse(string.Format("Context error: {0}", e.Message));
            }
            try
            {
                var transactions = new Collection<Transaction>();
                var payGroups = new Collection<DataContracts.PayGroup>();
                using (var dataAccess = new DataAccess(databaseContext))
                {
                    using (var sqlCommand = dataAccess.CreateSqlCommand(IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetSummaryTransactions))
                    {
                        sqlCommand.AddString("@ProcessUserID", 15, databaseContext.LoginUserId);
                        // The query text is the same as in the customer list call, which binds 1
                        // and 4 for billing and 0 and 0 for cost. Only these parameter values
                        // change which rows come back.
                        sqlCommand.AddInt("@BillingWorkflowStatus1", 2);
                        sqlCommand.AddInt("@BillingWorkflowStatus2", 3);
                        sqlCommand.AddInt("@CostWorkflowStatus1", 2);
                        sqlCommand.AddInt("@CostWorkflowStatus2", 3);
                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var transaction = new Transaction();
                                transaction.BillingWorkflowStatus = (DataContracts.WorkflowStatus) reader.GetShort("BillingWorkflowStatus");
                                transaction.CostWorkflowStatus = (DataContracts.WorkflowStatus) reader.GetShort("CostWorkflowStatus");
                                transaction.CustomerNumber = reader.GetInt("CustomerNumber");
                                transaction.LinkedTransactionNumber = reader.GetInt("LinkedTransactionNumber");
                                transaction.MyRejection = reader.GetBoolean("MyRejection");
                                transaction.PayGroupId = reader.GetString("PayGroupID");
                                transaction.TaskNumber = reader.GetInt("TaskNumber");
                                transaction.TransactionDate = reader.GetDateTime("TransactionDate");
                                transaction.TransactionNumber = reader.GetInt("TransactionNumber");
                                transaction.TransactionType = (DataContracts.TransactionType) reader.GetShort("TransactionType");
                                transaction.UserNumber = reader.GetInt("UserNumber");
                                transactions.Add(transaction);
                            }
                        }
                    }
                    // A result with no transactions skips this loop entirely and returns an empty
                    // pay group list.
                    foreach (var groupOfPayGroups in transactions.GroupBy(t => t.PayGroupId))
                    {
                        var payGroupResult = GetPayGroup(new DataContracts.GetPayGroupRequest
                        {
                            PayGroupId = groupOfPayGroups.Key,
                            Context = databaseContext,
                        });
                        if (payGroupResult.Success)
                        {
                            payGroups.Add(payGroupResult.PayGroup);
                        }
                    }
                }
                // Transactions and pay groups go back in one response, in the order they were read
                // and looked up.
                return new GetRejectionSummaryTransactionsResponse(transactions, payGroups);
            }
            catch (LoginFailedException)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed",
                    databaseContext.LoginUserId);
                // The login failure gets the same fixed text as in the other two methods, so the
                // caller cannot tell which step failed.
                return new GetRejectionSummaryTransactionsResponse("Database connection failed");
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", e,
                    databaseContext.LoginUserId);
                return new GetRejectionSummaryTransactionsResponse(SqlErrors.GetMessage(e.Number));
            }
            catch (Exception e)
            {
                Log.Warn(MethodBase.GetCurrentMethod(), "Exception", e, databaseContext.LoginUserId);
                // Unexpected exceptions are reported only as a generic message; the exception
                // detail stays in the log.
                return new GetRejectionSummaryTransactionsResponse("Unexpected Exception");
            }
            finally
            {
                // Writes End for every path that reached the data try, matching the Start written
                // at entry.
                Log.Write(MethodBase.GetCurrentMethod(), "End");
            }
        }
    }
}
