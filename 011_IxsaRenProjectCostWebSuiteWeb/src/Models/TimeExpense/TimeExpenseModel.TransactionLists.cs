using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using DataContracts = IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
    using Sql = IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql;

    public partial class TimeExpenseModel
    {
        public static async Task<GetRejectedTransactionsResponse> GetRejectedTransactionsAsync(DataAccessContext context)
        {
            var rejectedTransactions = new RejectedTransactionCollection();
            using (DataAccess data = await DataAccess.CreateAsync(context))
            using (SqlCommand command = data.CreateSqlCommand(Sql.GetRejectedTransactions))
            {
                // Rows are limited to the calling user; 15 is the parameter size, so an id longer
                // than that does not match the column as a whole.
                command.AddString("@UserID", 15, context.UserId);
                using (SqlDataReader reader = await command.ExecuteReaderAsync())
                while (await reader.ReadAsync())
                {
                    var transaction = new RejectedTransaction()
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
                        TransactionType = (DataContracts.TransactionType)reader.GetShort("TransactionType"),
                        UserId = reader.GetString("UserID"),
                    };

                    rejectedTransactions.Add(transaction);
                }
            }

            return new GetRejectedTransactionsResponse()
            {
                RejectedTransactions = rejectedTransactions
            };
        }

        public static async Task<GetSubmissionTransactionsResponse> GetSubmissionTransactionsAsync(DateTime? submissionDateTime, DataAccessContext context)
        {
            var submissionTransactions = new SubmissionTransactionCollection();

            string sql;

            // The setting chooses between two queries; both must return every column read below,
            // voucher columns included, or the GetString and GetDecimal calls fail.
            if (DataAccess.AppSettings.DisableSubmissionVoucherInfo)
            {
                sql = Sql.GetSubmissionTransactionsNoVoucherInfo;
            }
            else
            {
                sql = Sql.GetSubmissionTransactions;
            }

            using (DataAccess data = await DataAccess.CreateAsync(context))
            using (SqlCommand command = data.CreateSqlCommand(sql))
            {
                command.AddString("@UserID", 15, context.UserId);
                // A null submission date is passed on as given; how null filters the rows is
                // decided by the query.
                command.AddDateTime("@SubmissionDateTime", submissionDateTime);
                using (SqlDataReader reader = await command.ExecuteReaderAsync())
                while (await reader.ReadAsync())
                {
                    var transaction = new SubmissionTransaction()
                    {
                        BillingDescription = reader.GetString("BillingDescription"),
                        CreditCardName = reader.GetString("CreditCardName"),
                        ExpenseAmount = reader.GetDecimal("ExpenseAmount"),
                        LinkedTransactionNumber = reader.GetInt("LinkedTransactionNumber"),
                        LinkedVoucherDocumentAmount = reader.GetDecimal("LinkedVoucherDocumentAmount"),
                        LinkedVoucherNumber = reader.GetString("LinkedVoucherNumber"),
                        LinkedVoucherRemainingAmount = reader.GetDecimal("LinkedVoucherRemainingAmount"),
                        LinkedVoucherStatus = reader.GetString("LinkedVoucherStatus"),
                        PayCodeDescription = reader.GetString("PayCodeDescription"),
                        PayCodeId = reader.GetString("PayCodeID"),
                        ProjectDescription = reader.GetString("ProjectDescription"),
                        ProjectId = reader.GetString("ProjectID"),
                        Status = reader.GetString("Status"),
                        StatusChangedDate = reader.GetDateTime("StatusChangedDate").FromGpDate(),
                        SubmittedDateTime = reader.GetDateTimeOrNull("SubmissionDateTime"),
                        TaskDescription = reader.GetString("TaskDescription"),
                        TaskId = reader.GetString("TaskID"),
                        TimeAmount = reader.GetDecimal("TimeAmount"),
                        TransactionDate = reader.GetDateTime("TransactionDate"),
                        TransactionDescription = reader.GetString("TransactionDescription"),
                        TransactionIsRejected = reader.GetBoolean("TransactionIsRejected"),
                        TransactionNumber = reader.GetInt("TransactionNumber"),
                        TransactionType = (DataContracts.TransactionType)reader.GetShort("TransactionType"),
                        UserId = reader.GetString("UserID"),
                        VendorInvoiceNumber = reader.GetString("VendorInvoiceNumber"),
                        VoucherDocumentAmount = reader.GetDecimal("VoucherDocumentAmount"),
                        VoucherNumber = reader.GetString("VoucherNumber"),
                        VoucherRemainingAmount = reader.GetDecimal("VoucherRemainingAmount"),
                        VoucherStatus = reader.GetString("VoucherStatus"),
                    };

                    submissionTransactions.Add(transaction);
                }
            }

            return new GetSubmissionTransactionsResponse()
            {
                SubmissionTransactions = submissionTransactions,
            };
        }

#if STATEMENT_TRANSACTION_LOOKUPS // another version: its StatementTransaction (CreditCardName, ExpenseRouteTag, ...), Errors and ServiceError stand in no contract; nothing calls it
        /// <summary>
        /// Runs the given statement query with no parameters and checks each line's project and
        /// task against the supplied lookups. Both arrays must be non-null, and their ids must be
        /// non-null, because ToLowerInvariant is called on them.
        /// </summary>
        private async Task<GetStatementTransactionsResponse> PopulateStatementTransactionsAsync(DataAccessContext context, string sql, DataContracts.V2.Project[] lookupProjects, DataContracts.V2.Task[] lookupTasks)
        {
            var transactions = new StatementTransactionCollection();
            var errors = new List<ServiceError>();
            using (DataAccess data = await DataAccess.CreateAsync(context))
            using (SqlCommand command = data.CreateSqlCommand(sql))
            {
                using (SqlDataReader reader = await command.ExecuteReaderAsync())
                while (await reader.ReadAsync())
                {
                    var transaction = new StatementTransaction()
                    {
                        CreditCardName = reader.GetString("CreditCardName"),
                        ExpenseAmount = reader.GetDecimal("ExpenseAmount"),
                        ExpenseRouteTag = reader.GetString("ExpenseRouteTag"),
                        HasDetail = reader.GetBoolean("HasDetail"),
                        ItemNumber = reader.GetInt("ItemNumber"),
                        Markup = reader.GetDecimal("Markup"),
                        PayCodeId = reader.GetString("PayCodeID"),
                        PayCodePayRate = reader.GetDecimal("PayCodePayRate"),
                        PayCodeProcessingRateOption = (ProcessingRateOption)reader.GetByte("PayCodeProcessingRateOption"),
                        TransactionDate = reader.GetDateTime("TransactionDate"),
                        TransactionDescription = reader.GetString("TransactionDescription"),
                        TransactionType = (DataContracts.TransactionType)reader.GetShort("TransactionType"),
                    };

                    // Lines with a labor category number of zero or below keep the category from
                    // the row; int.Parse throws on a blank or non-numeric value, so that column
                    // must always hold an integer string.
                    if (int.Parse(reader.GetString("LaborCategoryNumber")) <= 0)
                    {
                        transaction.LaborCategoryId = reader.GetString("LaborCategoryID");
                        transaction.LaborCategoryNumber = reader.GetString("LaborCategoryNumber");
                    }

                    if (reader.GetString("ProjectID") != "")
                    {
                        //Replace ref txt
                        if ((transaction.TransactionType == DataContracts.TransactionType.OT3) || (transaction.TransactionType == DataContracts.TransactionType.OT2) || (transaction.TransactionType == DataContracts.TransactionType.PD))
                        {
                            // For OT3, OT2 and PD lines the reference text is appended to the
                            // project id after two spaces, so the stored ProjectId only matches a
                            // lookup project if one carries that combined id; other types keep the
                            // plain id and move the text to NonTripTicketReason.
                            transaction.ProjectId = reader.GetString("ProjectID") + "  " + reader.GetString("ReferenceText");
                            transaction.TaskId = reader.GetString("TaskID");
                        }
                        else
                        {
                            transaction.ProjectId = reader.GetString("ProjectID");
                            transaction.TaskId = reader.GetString("TaskID");
                            transaction.NonTripTicketReason = reader.GetString("ReferenceText");
                        }

                        //Project Exists
                        if ((lookupProjects.Count(p => (p.ProjectId.ToLowerInvariant() == transaction.ProjectId.ToLowerInvariant()) && !string.IsNullOrWhiteSpace(p.ProjectId)) == 0))
                        {
                            transaction.ProjectInvalid = true;
                            transaction.TaskInvalid = true;
                        }

                        // The task id was not found directly, so it is retried as an employee task
                        // id within the same project. A numeric id is normalised first, so "007"
                        // is compared as "7"; a non-numeric id is compared as it stands.
                        if ((lookupTasks.Count(p => (p.TaskId.ToLowerInvariant() == transaction.TaskId.ToLowerInvariant())) == 0) && (!string.IsNullOrWhiteSpace(transaction.TaskId)))
                        {
                            string li_number;
                            if (int.TryParse(transaction.TaskId, out int value))
                            {
                                li_number = value.ToString();
                            }
                            else
                            {
                                li_number = transaction.TaskId;
                            }

                            // The employee task id only wins when both the task and its project
                            // are known, and the line's TaskId is then replaced by the normalised
                            // number.
                            if ((lookupTasks.Count(p => (p.EmployeeTaskId.ToLowerInvariant() == li_number.ToLowerInvariant()) && (p.ProjectId.ToLowerInvariant() == transaction.ProjectId.ToLowerInvariant())) != 0))
                            {
                                //Use EmployeeTaskID
                                if (lookupProjects.Count(p => p.ProjectId.ToLowerInvariant() == transaction.ProjectId.ToLowerInvariant()) != 0)
                                {
                                    transaction.TaskId = li_number;
                                    transaction.TaskInvalid = false;
                                }
                            }
                        }
                        else
                        {
                            var projectTasks = lookupTasks.Where(p => p.ProjectId == transaction.ProjectId);
                            if (projectTasks.Count() == 1)
                            {
                                transaction.TaskId = projectTasks.First().TaskId;
                                transaction.TaskInvalid = false;
                            }
                        }
                    }

                    transactions.Add(transaction);
                }
            }

            // Second pass over the loaded lines: one error per unknown project and per unknown
            // task, grouped case-insensitively so "AB" and "ab" produce one message. Lines without
            // a project are skipped.
            foreach (var statementProject in transactions.Where(s => !string.IsNullOrWhiteSpace(s.ProjectId)).GroupBy(s => s.ProjectId.ToLowerInvariant()))
            {
                // This repeats the per-line project check but also records an error; the key is
                // the lower-cased id, and that lowered form appears in the message.
                if (lookupProjects.Count(p => p.ProjectId.ToLowerInvariant() == statementProject.Key) == 0)
                {
                    var error = new ServiceError($"A reference to the {statementProject.Key} project cannot be found.");
                    transactions
                        .Where(s => s.ProjectId != null && s.ProjectId.ToLowerInvariant() == statementProject.Key)
                        .ToList()
                        .ForEach(s => { s.ProjectInvalid = true; s.TaskInvalid = true; });

                    errors.Add(error);
                }

                // Tasks are only checked within the project group, so the same unknown task id
                // under two projects yields two errors. The task lookup here ignores the project,
                // and so does not reject a task that belongs to another project.
                foreach (var statementTask in transactions.Where(s => s.ProjectId != null && s.ProjectId.ToLowerInvariant() == statementProject.Key && !string.IsNullOrWhiteSpace(s.TaskId)).GroupBy(s => s.TaskId.ToLowerInvariant()))
                {
                    // This uses TaskId after any replacement above, so a line resolved through its
                    // employee task id is not reported again.
                    if (lookupTasks.Count(t => t.TaskId.ToLowerInvariant() == statementTask.Key) == 0)
                    {
                        var error = new ServiceError($"A reference to the task with the id of {statementTask.Key} cannot be found.");
                        transactions
                            .Where(s => s.ProjectId != null && s.ProjectId.ToLowerInvariant() == statementProject.Key && s.TaskId.ToLowerInvariant() == statementTask.Key)
                            .ToList()
                            .ForEach(t => t.TaskInvalid = true);

                        errors.Add(error);
                    }
                }
            }

            // Errors do not stop loading: every line is returned with its invalid flags beside the
            // error list.
            return new GetStatementTransactionsResponse()
            {
                StatementTransactions = transactions,
                Errors = errors,
            };
        }
#endif
    }
}
