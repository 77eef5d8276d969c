/*
 * Loads and saves approval-workflow data for the logged-in user. Each public method opens a
 * DataAccess from the supplied context and runs one or more SQL commands from the Sql class. The
 * readers map rows by column name into data-contract collections, which are returned in a response
 * object. The three summary loaders then take the distinct PayGroupId values of the transactions
 * they read and fetch each pay group through CompanyModel. UpdateTransactionsAsync saves a batch
 * of transactions, applies attachment changes, collects failures as error records instead of
 * throwing, and sends rejection email alerts once at the end. InitializeDataAsync chooses its SQL
 * from application settings and the current company's security capabilities.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web.Models.Approval
{
    using DataContracts.V2;
    using DataContracts.V2.Approval;
    using Shared.Extensions;
    using GetTransactionsBy = DataContracts.Approval.GetTransactionsBy;
    using InitializeApprovalBy = DataContracts.Approval.InitializeApprovalBy;
    using Sql = IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql;
    using Task = System.Threading.Tasks.Task;
    using TransactionType = DataContracts.TransactionType;
    using WorkflowStatus = DataContracts.WorkflowStatus;
    using HierarchyType = DataContracts.Approval.HierarchyType;

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Holds only static methods and no fields, so calls share no state apart from the static
    /// DataAccess.AppSettings values some of them read.
    /// </summary>
    public class ApprovalModel
    {
        /// <summary>
        /// Runs three queries one after another on one DataAccess: user hierarchy, task hierarchy
        /// and summary transactions. All three are filtered by the same workflowStatus. It then
        /// looks up the pay groups used by those transactions. Any query that returns no rows
        /// leaves its collection empty rather than null, so callers always get four non-null
        /// collections.
        /// </summary>
        public async static Task<GetApprovalDataResponse> GetApprovalDataAsync(WorkflowStatus workflowStatus, DataAccessContext context)
        {
            // The collections are created outside the using block so they stay in scope for the
            // response built after the DataAccess is disposed.
            var userHierarchy = new HierarchyNodeCollection();
            var taskHierarchy = new HierarchyNodeCollection();
            var transactions = new SummaryTransactionCollection();
            var payGroups = new PayGroupCollection();

            // The pay group lookups below also run inside this block, so this DataAccess stays
            // undisposed until every CompanyModel call has finished.
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {
                using (var cmd = dataAccess.CreateSqlCommand(Sql.GetUserHierarchy))
                {
                    // Every command in this class declares the login user id with length 15.
                    cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                    // The same status value goes to both the billing and the cost parameter, so
                    // one WorkflowStatus argument drives both sides of the query's filter.
                    cmd.AddInt("@BillingWorkflowStatus", (int)workflowStatus);
                    cmd.AddInt("@CostWorkflowStatus", (int)workflowStatus);

                    using (var rdr = await cmd.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await rdr.ReadAsync().ConfigureAwait(false))
                        {
                            // HierarchyType is set by the code, not read from the row: User here
                            // and Task in the next block. Nodes from the two collections can
                            // therefore be told apart even if a caller merges them. NodeType
                            // arrives as a short and is widened to int.
                            var hierarchyNode = new HierarchyNode
                            {
                                HierarchyType = HierarchyType.User,
                                NodeDescription = rdr.GetString("NodeDescription"),
                                NodeId = rdr.GetString("NodeId"),
                                NodeNumber = rdr.GetInt("NodeNumber"),
                                NodeType = (int)rdr.GetShort("NodeType"),
                                ParentNodeNumber = rdr.GetInt("ParentNodeNumber"),
                                Sequence = rdr.GetInt("Sequence")
                            };

                            // Nodes are added in reader order, so any ordering the SQL applies is
                            // kept.
                            userHierarchy.Add(hierarchyNode);
                        }
                    }
                }

                // Takes the same three parameters as the user hierarchy query and is read into an
                // identical HierarchyNode shape.
                using (var cmd = dataAccess.CreateSqlCommand(Sql.GetTaskHierarchy))
                {
                    cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                    cmd.AddInt("@BillingWorkflowStatus", (int)workflowStatus);
                    cmd.AddInt("@CostWorkflowStatus", (int)workflowStatus);

                    using (var rdr = await cmd.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await rdr.ReadAsync().ConfigureAwait(false))
                        {
                            // Sequence is read with GetShort here but with GetInt in the user
                            // hierarchy block. Each reader call must stay in step with the column
                            // type its own query returns.
                            var hierarchyNode = new HierarchyNode
                            {
                                HierarchyType = HierarchyType.Task,
                                NodeDescription = rdr.GetString("NodeDescription"),
                                NodeId = rdr.GetString("NodeId"),
                                NodeNumber = rdr.GetInt("NodeNumber"),
                                NodeType = (int)rdr.GetShort("NodeType"),
                                ParentNodeNumber = rdr.GetInt("ParentNodeNumber"),
                                Sequence = (int)rdr.GetShort("Sequence")
                            };

                            taskHierarchy.Add(hierarchyNode);
                        }
                    }
                }

                // Sql.GetSummaryTransactions is shared with the invoice and rejection loaders.
                // Each caller fills its four status parameters differently.
                using (var cmd = dataAccess.CreateSqlCommand(Sql.GetSummaryTransactions))
                {
                    cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                    // All four status parameters receive workflowStatus here, so the pairs carry
                    // no distinct values in this method.
                    cmd.AddInt("@BillingWorkflowStatus1", (int)workflowStatus);
                    cmd.AddInt("@BillingWorkflowStatus2", (int)workflowStatus);
                    cmd.AddInt("@CostWorkflowStatus1", (int)workflowStatus);
                    cmd.AddInt("@CostWorkflowStatus2", (int)workflowStatus);

                    using (var rdr = await cmd.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await rdr.ReadAsync().ConfigureAwait(false))
                        {
                            // The status and type columns come back as shorts and are cast through
                            // int to the enums. A numeric value with no matching enum member
                            // becomes an undefined enum value rather than an error.
                            var summaryTransaction = new SummaryTransaction
                            {
                                BillingWorkflowStatus = (WorkflowStatus)(int)rdr.GetShort("BillingWorkflowStatus"),
                                CostWorkflowStatus = (WorkflowStatus)(int)rdr.GetShort("CostWorkflowStatus"),
                                CustomerNumber = rdr.GetInt("CustomerNumber"),
                                LinkedTransactionNumber = rdr.GetInt("LinkedTransactionNumber"),
                                MyRejection = rdr.GetBoolean("MyRejection"),
                                PayGroupId = rdr.GetString("PayGroupID"),
                                TaskNumber = rdr.GetInt("TaskNumber"),
                                TransactionDate = rdr.GetDateTime("TransactionDate"),
                                TransactionNumber = rdr.GetInt("TransactionNumber"),
                                TransactionType = (TransactionType)(int)rdr.GetShort("TransactionType"),
                                UserNumber = rdr.GetInt("UserNumber")
                            };

                            transactions.Add(summaryTransaction);
                        }
                    }
                }

                // GroupBy is used only to find the distinct pay group ids, so there is one lookup
                // per distinct id. For example, ten transactions spread over three pay groups make
                // three GetPayGroupAsync calls. A null PayGroupId forms its own group, and that
                // null key is passed to the lookup like any other.
                var groupedPayGroups = transactions.GroupBy(t => t.PayGroupId);
                foreach (var group in groupedPayGroups)
                {
                    // The lookups are awaited one at a time, in the order groups are first seen in
                    // the transactions.
                    var payGroup = await CompanyModel.GetPayGroupAsync(group.Key, context).ConfigureAwait(false);
                    // A null result is skipped. PayGroups can therefore hold fewer entries than
                    // there are distinct ids.
                    if (payGroup != null)
                    {
                        payGroups.Add(payGroup.PayGroup);
                    }
                }
            }

            // Built after the DataAccess is disposed, from the collections filled inside it.
            return new GetApprovalDataResponse
            {
                PayGroups = payGroups,
                SummaryTransactions = transactions,
                TaskHierarchy = taskHierarchy,
                UserHierarchy = userHierarchy
            };
        }

        /// <summary>
        /// Returns the customer list together with summary transactions selected by fixed status
        /// values. Pay groups are looked up the same way as in GetApprovalDataAsync.
        /// </summary>
        public async static Task<GetInvoiceDataResponse> GetInvoiceDataAsync(DataAccessContext context)
        {
            var customers      = new CustomerCollection();
            var transactions   = new SummaryTransactionCollection();
            var payGroups = new PayGroupCollection();

            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {
                using (var cmd = dataAccess.CreateSqlCommand(Sql.GetCustomerList))
                {
                    // The customer query takes only the user id.
                    cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                    
                    using (var rdr = await cmd.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await rdr.ReadAsync().ConfigureAwait(false))
                        {
                            var customer = new Customer
                            {
                                CustomerId = rdr.GetString("CustomerID"),
                                CustomerName = rdr.GetString("CustomerName"),
                                CustomerNumber = rdr.GetInt("CustomerNumber")
                            };

                            // Customers are added in reader order, with no de-duplication.
                            customers.Add(customer);
                        }
                    }
                }

                // Reuses the summary query with fixed values rather than a caller-supplied status.
                using (var cmd = dataAccess.CreateSqlCommand(Sql.GetSummaryTransactions))
                {
                    cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                    // The two billing parameters receive Submitted and Approved.
                    cmd.AddInt("@BillingWorkflowStatus1", (int)WorkflowStatus.Submitted); 
                    cmd.AddInt("@BillingWorkflowStatus2", (int)WorkflowStatus.Approved);
                    // Both cost parameters receive NotSet.
                    cmd.AddInt("@CostWorkflowStatus1", (int)WorkflowStatus.NotSet);
                    cmd.AddInt("@CostWorkflowStatus2", (int)WorkflowStatus.NotSet);
                    
                    using (var rdr = await cmd.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await rdr.ReadAsync().ConfigureAwait(false))
                        {
                            // Same column-to-property mapping as the other summary readers. A
                            // column change in the shared query has to be made in all three
                            // copies.
                            var summaryTransaction = new SummaryTransaction
                            {
                                BillingWorkflowStatus = (WorkflowStatus)(int)rdr.GetShort("BillingWorkflowStatus"),
                                CostWorkflowStatus    = (WorkflowStatus)(int)rdr.GetShort("CostWorkflowStatus"),
                                CustomerNumber        = rdr.GetInt("CustomerNumber"),
                                LinkedTransactionNumber = rdr.GetInt("LinkedTransactionNumber"),
                                MyRejection           = rdr.GetBoolean("MyRejection"),
                                PayGroupId            = rdr.GetString("PayGroupID"),
                                TaskNumber            = rdr.GetInt("TaskNumber"),
                                TransactionDate       = rdr.GetDateTime("TransactionDate"),
                                TransactionNumber     = rdr.GetInt("TransactionNumber"),
                                TransactionType       = (TransactionType)(int)rdr.GetShort("TransactionType"),
                                UserNumber            = rdr.GetInt("UserNumber")
                            };

                            transactions.Add(summaryTransaction);
                        }
                    }
                }

                // Same distinct-id lookup as above, again awaited one pay group at a time.
                var groupedPayGroups = transactions.GroupBy(t => t.PayGroupId);
                foreach (var group in groupedPayGroups)
                {
                    var payGroup = await CompanyModel.GetPayGroupAsync(group.Key, context).ConfigureAwait(false);
                    if (payGroup != null)
                    {
                        payGroups.Add(payGroup.PayGroup);
                    }
                }
            }

            // Unlike the approval response, this one carries no hierarchies; CustomerList takes
            // their place.
            return new GetInvoiceDataResponse
            {
                CustomerList = customers,
                PayGroups = payGroups,
                SummaryTransactions = transactions
            };
        }

        /// <summary>
        /// Reads the summary transactions with all four status parameters set to Rejected, then
        /// looks up their pay groups. The response has no hierarchies and no customers.
        /// </summary>
        public async static Task<GetRejectionsDataResponse> GetRejectionsDataAsync(DataAccessContext context)
        {
            var transactions = new SummaryTransactionCollection();
            var payGroups = new PayGroupCollection();

            // This block closes before the pay group lookups, so the DataAccess is already
            // disposed when CompanyModel is called. The other two summary loaders do the lookups
            // inside the block.
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {
                using (var cmd = dataAccess.CreateSqlCommand(Sql.GetSummaryTransactions))
                {
                    cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                    // Every status parameter gets Rejected, whether billing or cost, first or
                    // second.
                    cmd.AddInt("@BillingWorkflowStatus1", (int)WorkflowStatus.Rejected);
                    cmd.AddInt("@BillingWorkflowStatus2", (int)WorkflowStatus.Rejected);
                    cmd.AddInt("@CostWorkflowStatus1", (int)WorkflowStatus.Rejected);
                    cmd.AddInt("@CostWorkflowStatus2", (int)WorkflowStatus.Rejected);

                    using (var rdr = await cmd.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await rdr.ReadAsync().ConfigureAwait(false))
                        {
                            var summaryTransaction = new SummaryTransaction
                            {
                                BillingWorkflowStatus = (WorkflowStatus)(int)rdr.GetShort("BillingWorkflowStatus"),
                                CostWorkflowStatus = (WorkflowStatus)(int)rdr.GetShort("CostWorkflowStatus"),
                                CustomerNumber = rdr.GetInt("CustomerNumber"),
                                LinkedTransactionNumber = rdr.GetInt("LinkedTransactionNumber"),
                                MyRejection = rdr.GetBoolean("MyRejection"),
                                PayGroupId = rdr.GetString("PayGroupID"),
                                TaskNumber = rdr.GetInt("TaskNumber"),
                                TransactionDate = rdr.GetDateTime("TransactionDate"),
                                TransactionNumber = rdr.GetInt("TransactionNumber"),
                                TransactionType = (TransactionType)(int)rdr.GetShort("TransactionType"),
                                UserNumber = rdr.GetInt("UserNumber")
                            };

                            transactions.Add(summaryTransaction);
                        }
                    }
                }
            }

            // One GetPayGroupAsync call per distinct PayGroupId, including a null id if present.
            // Null results are skipped.
            var groupedPayGroups = transactions.GroupBy(t => t.PayGroupId);
            foreach (var group in groupedPayGroups)
            {
                var payGroup = await CompanyModel.GetPayGroupAsync(group.Key, context).ConfigureAwait(false);
                if (payGroup != null)
                {
                    payGroups.Add(payGroup.PayGroup);
                }
            }

            // Only pay groups and transactions are returned for rejections.
            return new GetRejectionsDataResponse
            {
                PayGroups = payGroups,
                SummaryTransactions = transactions,
            };
        }

        /// <summary>
        /// Runs one detail query chosen by getTransactionBy and fills a TransactionCollection
        /// through ReadTransactionsAsync. parentNumber means a task number, a user number or a
        /// customer number depending on the case, and it is ignored for Rejection. The task and
        /// user queries are each shared by an approval case and a review case. The pair differs
        /// only in the WorkflowStatus passed: Submitted for approval, Approved for review.
        /// </summary>
        public async static Task<GetTransactionsResponse> GetTransactionsAsync(GetTransactionsBy getTransactionBy, int parentNumber, DataAccessContext context)
        {
            var transactions = new TransactionCollection();

            using (DataAccess dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {
                // Each case creates and disposes its own command. Only one query runs per call.
                switch (getTransactionBy)
                {
                    // The approval-by-task case passes Submitted with parentNumber as the task
                    // number.
                    case GetTransactionsBy.ApprovalTaskNumber:
                        using (var cmd = dataAccess.CreateSqlCommand(Sql.GetDetailTransactionsByTaskNumber))
                        {
                            cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                            cmd.AddInt("@WorkflowStatus", (int)WorkflowStatus.Submitted);
                            cmd.AddInt("@TaskNumber", parentNumber);
                            // ReadTransactionsAsync appends into the shared transactions
                            // collection declared above.
                            await ReadTransactionsAsync(cmd, transactions).ConfigureAwait(false);
                        }

                        break;

                    // Same query shape as the task case, but filtered by user number.
                    case GetTransactionsBy.ApprovalUserNumber:
                        using (var cmd = dataAccess.CreateSqlCommand(Sql.GetDetailTransactionsByUserNumber))
                        {
                            cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                            cmd.AddInt("@WorkflowStatus", (int)WorkflowStatus.Submitted);
                            cmd.AddInt("@UserNumber", parentNumber);
                            await ReadTransactionsAsync(cmd, transactions).ConfigureAwait(false);
                        }

                        break;

                    // The customer query sends no workflow status at all.
                    case GetTransactionsBy.CustomerNumber:
                        using (var cmd = dataAccess.CreateSqlCommand(Sql.GetDetailTransactionsByCustomerNumber))
                        {
                            cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                            cmd.AddInt("@CustomerNumber", parentNumber);
                            await ReadTransactionsAsync(cmd, transactions).ConfigureAwait(false);

                        }
                        break;

                    // The rejection query takes only the user id, so parentNumber is not used.
                    case GetTransactionsBy.Rejection:
                        using (var cmd = dataAccess.CreateSqlCommand(Sql.GetDetailTransactionsByRejection))
                        {
                            cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                            await ReadTransactionsAsync(cmd, transactions).ConfigureAwait(false);
                        }

                        break;

                    // Same SQL as ApprovalTaskNumber. Only the status changes to Approved.
                    case GetTransactionsBy.ReviewApprovedTaskNumber:
                        using (var cmd = dataAccess.CreateSqlCommand(Sql.GetDetailTransactionsByTaskNumber))
                        {
                            cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                            cmd.AddInt("@WorkflowStatus", (int)WorkflowStatus.Approved);
                            cmd.AddInt("@TaskNumber", parentNumber);
                            await ReadTransactionsAsync(cmd, transactions).ConfigureAwait(false);
                        }

                        break;

                    // Same SQL as ApprovalUserNumber, with Approved instead of Submitted.
                    case GetTransactionsBy.ReviewApprovedUserNumber:
                        using (var cmd = dataAccess.CreateSqlCommand(Sql.GetDetailTransactionsByUserNumber))
                        {
                            cmd.AddString("@ProcessUserID", 15, context.LoginUserId);
                            cmd.AddInt("@WorkflowStatus", (int)WorkflowStatus.Approved);
                            cmd.AddInt("@UserNumber", parentNumber);
                            await ReadTransactionsAsync(cmd, transactions).ConfigureAwait(false);
                        }
                        break;

                    default:
                        // The throw happens inside the using, so the DataAccess is still disposed
                        // before the exception leaves the method.
                        throw new BadRequestException("GetHierarchyRequest.GetTransactionBy value is invalid");
                }
            }

            return new GetTransactionsResponse { Transactions = transactions };
        }

        /// <summary>
        /// Runs one initialization statement for the login user and returns no data. Which
        /// statement runs depends on DetermineInitializeDataSql.
        /// </summary>
        public async static Task InitializeDataAsync(DataAccessContext context)
        {
            // The stacked usings run in order. DetermineInitializeDataSql needs the created
            // DataAccess to read CurrentCompany, so the DataAccess must exist before the command
            // text is chosen. Both are disposed in reverse order.
            using (DataAccess dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(DetermineInitializeDataSql(dataAccess)))
            {
                sqlCommand.AddString("@ProcessUserID", 15, context.LoginUserId);
                await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Saves each transaction with its own SaveTransaction command. A fresh command per
        /// iteration keeps parameters from piling up across transactions. Failures are recorded in
        /// the returned Errors collection rather than thrown, so one bad transaction does not stop
        /// the rest of the batch.
        /// </summary>
        public async static Task<SaveTransactionsResponse> UpdateTransactionsAsync(SaveTransactionCollection transactions, DataAccessContext context)
        {
            using (var dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            {
                var errors = new SaveTransactionErrorCollection();
                // Created once before the loop so that recipients from every rejected transaction
                // go out in a single SendAsync call at the end.
                var emailAlerts = await EmailAlerts.CreateAsync(context).ConfigureAwait(false);

                foreach (var transaction in transactions)
                {
                    using (var cmd = dataAccess.CreateSqlCommand(Sql.SaveTransaction))
                    {
                        // Comes from application settings and is the same for every transaction in
                        // the batch.
                        cmd.AddDecimal("@AllowableVarianceMinimum", DataAccess.AppSettings.AllowableVarianceMinimum);
                        cmd.AddString("@ApproverUserID", 15, context.LoginUserId);
                        // True when AttachmentsAdded is set or ChangedAttachments has entries. If
                        // ChangedAttachments is null, null?.Count > 0 evaluates to false, so a
                        // null list counts the same as an empty one.
                        cmd.AddBoolean("@AttachmentsChanged", transaction.AttachmentsAdded || (transaction.ChangedAttachments?.Count > 0));
                        cmd.AddShort("@BillingApprovalState", (short)transaction.BillingApprovalState);
                        cmd.AddString("@BillingDescriptionText", 500, transaction.BillingDescription);
                        cmd.AddDecimal("@BillingExtendedAmount", transaction.BillingExtendedAmount);
                        cmd.AddDecimal("@BillingQuantity", transaction.BillingQuantity);
                        cmd.AddDecimal("@BillingUnitAmount", transaction.BillingUnitAmount);
                        cmd.AddShort("@CostApprovalState", (short)transaction.CostApprovalState);
                        cmd.AddDecimal("@HoursPaid", transaction.HoursPaid);
                        cmd.AddShort("@NoteOperation", (short)transaction.NoteOperation);
                        // A null NoteText is sent as an empty string. The other string fields,
                        // such as ReasonNote, are passed as they are.
                        cmd.AddString("@NoteText", -1, transaction.NoteText ?? string.Empty);
                        cmd.AddString("@ReasonCodeID", 20, transaction.ReasonCodeId);
                        cmd.AddString("@ReasonNote", 265, transaction.ReasonNote);
                        cmd.AddDateTime("@TransactionDate", transaction.TransactionDate);
                        cmd.AddString("@TransactionDescription", 60, transaction.TransactionDescription);
                        cmd.AddInt("@TransactionNumber", transaction.TransactionNumber);
                        // @UserID and @Status get no value here and are read back after execution
                        // with cmd.GetString. @Status holds an error text, and @UserID supplies
                        // the email alert recipient.
                        cmd.AddString("@UserID", 15);
                        cmd.AddString("@Status", 250);

                        // update the transaction
                        await cmd.ExecuteNonQueryAsync().ConfigureAwait(false);

                        // save attachments
                        if (transaction.ChangedAttachments?.Count > 0)
                        {
                            // DeleteAllAttachments is false, so only the listed changes are
                            // applied. This step runs before the @Status check, so attachments are
                            // changed even when the save itself reported an error.
                            var attachmentsRequest = new ChangeAttachmentsRequest
                            {
                                ChangedAttachments = transaction.ChangedAttachments,
                                CompanyId = context.CompanyId,
                                DeleteAllAttachments = false,
                                TransactionNumber = transaction.TransactionNumber,
                                UserId = context.LoginUserId
                            };
                            // Attachment failures are caught so the loop goes on to the remaining
                            // transactions.
                            try
                            {
                                await CompanyModel.ChangeAttachmentsAsync(attachmentsRequest, context).ConfigureAwait(false);
                            }
                            catch (Exception ex)
                            {
                                // Prefixed to set it apart from @Status messages. One transaction
                                // can end up with two entries, one for attachments and one for the
                                // save status.
                                errors.Add(new SaveTransactionError
                                {
                                    TransactionNumber = transaction.TransactionNumber,
                                    ErrorMessage = $"Attachment Error: {ex.Message}"
                                });
                            }
                        }

                        // keep track of errors
                        if (!string.IsNullOrWhiteSpace(cmd.GetString("@Status")))
                        {
                            // Any non-blank status counts as a failure. Null, empty or
                            // whitespace-only means success.
                            errors.Add(new SaveTransactionError
                            {
                                TransactionNumber = transaction.TransactionNumber,
                                ErrorMessage = cmd.GetString("@Status")
                            });
                        }
                        else if (transaction.BillingApprovalState == DataContracts.Approval.ApprovalState.Rejected || transaction.CostApprovalState == DataContracts.Approval.ApprovalState.Rejected)
                        {
                            // Reached only when the save reported no status and either approval
                            // state is Rejected. The alert goes to the user id that the command
                            // returned in @UserID.
                            emailAlerts.Add(cmd.GetString("@UserID"));
                        }
                    }
                }

                // Runs once after all transactions are processed, whether or not any were
                // rejected.
                var emailOk = await emailAlerts.SendAsync().ConfigureAwait(false);
                if (!emailOk)
                {
                    // TransactionNumber 0 marks a batch-level problem, not a failure of one
                    // transaction.
                    errors.Add(new SaveTransactionError
                    {
                        TransactionNumber = 0,
                        ErrorMessage = "Email Alert not sent. Check Alert Log"
                    });
                }

                // An empty Errors collection means no status, attachment or email failure was
                // recorded.
                return new SaveTransactionsResponse
                {
                    Errors = errors
                };
            }
        }

        #region -- Private Methods ---

        /// <summary>
        /// Chooses the initialization SQL from the InitializeApprovalBy setting. It returns the
        /// function-based variant when the company has the needed security function, and the
        /// view-based variant otherwise.
        /// </summary>
        private static string DetermineInitializeDataSql(DataAccess dataAccess)
        {
            switch (DataAccess.AppSettings.InitializeApprovalBy)
            {
                // With HasProjectSecurityFunction false, the view-based project query is used.
                case InitializeApprovalBy.ProjectSecurity:
                    return dataAccess.CurrentCompany.HasProjectSecurityFunction
                        ? Sql.InitializeDataByProjectFunction
                        : Sql.InitializeDataByProjectView;

                case InitializeApprovalBy.UserSecurity:
                // The default label shares this branch, so any setting value not matched by the
                // other labels falls back to user security.
                default:
                    return dataAccess.CurrentCompany.HasUserSecurityFunction
                        ? Sql.InitializeDataByUserFunction
                        : Sql.InitializeDataByUserView;

                // This label still matches even though it sits after default, because C# case
                // order does not affect matching. Both flags must be true for the function
                // variant. For example, user function true and project function false gives
                // InitializeDataByUserAndProjectView.
                case InitializeApprovalBy.UserAndProjectSecurity:
                    if (dataAccess.CurrentCompany.HasUserSecurityFunction && dataAccess.CurrentCompany.HasProjectSecurityFunction)
                    {
                        return Sql.InitializeDataByUserAndProjectFunction;
                    }
                    else
                    {
                        return Sql.InitializeDataByUserAndProjectView;
                    }
            }
        }

        /// <summary>
        /// Executes the given command and appends one Transaction per row to the caller's
        /// collection. It never clears the collection. The reader is disposed here, while the
        /// command stays owned and disposed by the caller.
        /// </summary>
        private async static Task ReadTransactionsAsync(SqlCommand sqlCommand, TransactionCollection transactions)
        {
            using (var dataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
            {
                while (await dataReader.ReadAsync().ConfigureAwait(false))
                {
                    // BillingDescription has its line endings converted with the shared
                    // ReplaceLineEndings extension using LineEnding.Cr. TransactionDescription and
                    // the other text columns are passed through unchanged.
                    var transaction = new DataContracts.V2.Approval.Transaction
                    {
                        BillingDescription = dataReader.GetString("BillingDescription").ReplaceLineEndings(LineEnding.Cr),
                        BillingExtendedAmount = dataReader.GetDecimal("BillingExtendedAmount"),
                        BillingQuantity = dataReader.GetDecimal("BillingQuantity"),
                        BillingUnitAmount = dataReader.GetDecimal("BillingUnitAmount"),
                        BillingWorkflowStatus = (WorkflowStatus)(int)dataReader.GetShort("BillingWorkflowStatus"),
                        CostEnteredExtendedAmount = dataReader.GetDecimal("CostEnteredExtendedAmount"),
                        CostExtendedAmount = dataReader.GetDecimal("CostExtendedAmount"),
                        CostQuantity = dataReader.GetDecimal("CostQuantity"),
                        CostUnitAmount = dataReader.GetDecimal("CostUnitAmount"),
                        CostWorkflowStatus = (WorkflowStatus)(int)dataReader.GetShort("CostWorkflowStatus"),
                        CreditCardName = dataReader.GetString("CreditCardName"),
                        CurrencyDisplayName = dataReader.GetString("CurrencyDisplayName"),
                        CurrencyId = dataReader.GetString("CurrencyID"),
                        CustomerNumber = dataReader.GetInt("CustomerNumber"),
                        ExchangeRate = dataReader.GetDecimal("ExchangeRate"),
                        HasAttachment = dataReader.GetBoolean("HasAttachment"),
                        HasNote = dataReader.GetBoolean("HasNote"),
                        HoursEntered = dataReader.GetDecimal("HoursEntered"),
                        HoursPaid = dataReader.GetDecimal("HoursPaid"),
                        LinkedTransactionNumber = dataReader.GetInt("LinkedTransactionNumber"),
                        MyRejection = dataReader.GetBoolean("MyRejection"),
                        OriginatingCostExtendedAmount = dataReader.GetDecimal("OriginatingCostExtendedAmount"),
                        OriginatingCostUnitAmount = dataReader.GetDecimal("OriginatingCostUnitAmount"),
                        PayCodeDescription = dataReader.GetString("PayCodeDescription"),
                        PayCodeId = dataReader.GetString("PayCodeID"),
                        PayGroupId = dataReader.GetString("PayGroupID"),
                        ProjectDescription = dataReader.GetString("ProjectDescription"),
                        ProjectId = dataReader.GetString("ProjectID"),
                        SubCostCategory = dataReader.GetString("SubCostCategory"),
                        TaskDescription = dataReader.GetString("TaskDescription"),
                        TaskId = dataReader.GetString("TaskID"),
                        TaskNumber = dataReader.GetInt("TaskNumber"),
                        TransactionDate = dataReader.GetDateTime("TransactionDate"),
                        TransactionDescription = dataReader.GetString("TransactionDescription"),
                        TransactionNumber = dataReader.GetInt("TransactionNumber"),
                        TransactionType = (TransactionType)(int)dataReader.GetShort("TransactionType"),
                        UserId = dataReader.GetString("UserID"),
                        UserName = dataReader.GetString("UserName"),
                        UserNumber = dataReader.GetInt("UserNumber"),
                        VendorInvoiceNumber = dataReader.GetString("VendorInvoiceNumber"),
                    };

                    // Rows are appended in reader order, so any ordering from the SQL carries
                    // through to the response.
                    transactions.Add(transaction);
                }
            }
        }

        #endregion
    }
}
