/*
 * Saves one expense transaction and its record note through a single SQL command, then reads the
 * command's output parameters to build the response. Request fields are bound to parameters, with
 * most string parameters given a fixed size; the command reports an error flag, an error message,
 * a transaction number and a linked transaction number. On success, a second query runs only when
 * the expense came from a statement transaction, to report whether any statement transactions
 * remain. A reported error or a non-positive transaction number is logged as a warning and thrown
 * as an exception.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using LogMessage = IxsaRen.ProjectCost.WebSuite.Web.Log;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
    using Sql = IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql;

    public partial class TimeExpenseModel
    {
        public static async Task<SaveExpenseTransactionResponse> SaveExpenseTransactionAsync (SaveExpenseTransactionRequest saveExpenseTransactionRequest, DataAccessContext context)
        {
            // The data access object and the command are disposed when this block exits, including
            // when one of the exceptions below is thrown.
            using (var da = await DataAccess.CreateAsync(context).ConfigureAwait(false))
            using (var cmd = da.CreateSqlCommand(Sql.SaveExpenseTransaction))
            {
                // StatementTransaction is optional; when it is null, its four fields (Last4,
                // FinancialInstitution, NameOnCard, TransactionIdHash) are sent as empty strings
                // rather than null.
                cmd.AddString("@AccountIDLast4", 4, saveExpenseTransactionRequest.Transaction.StatementTransaction?.Last4 ?? string.Empty);
                cmd.AddDecimal("@AllowableVarianceMinimum", DataAccess.AppSettings.AllowableVarianceMinimum);
                // Line endings are rewritten before truncation, so the 500-character limit applies
                // to the rewritten text; the parameter itself is given size -1 and the length cap
                // comes only from Truncate.
                cmd.AddString("@BillingDescription", -1, saveExpenseTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings(LineEnding.Cr).Truncate(500));
                cmd.AddDecimal("@BillingExtendedAmount", saveExpenseTransactionRequest.Transaction.BillingExtendedAmount);
                cmd.AddDecimal("@BillingQuantity", saveExpenseTransactionRequest.Transaction.BillingQuantity);
                cmd.AddDecimal("@BillingUnitAmount", saveExpenseTransactionRequest.Transaction.BillingUnitAmount);
                cmd.AddDecimal("@CostExtendedAmount", saveExpenseTransactionRequest.Transaction.CostExtendedAmount);
                cmd.AddDecimal("@CostQuantity", saveExpenseTransactionRequest.Transaction.CostQuantity);
                cmd.AddDecimal("@CostUnitAmount", saveExpenseTransactionRequest.Transaction.CostUnitAmount);
                cmd.AddString("@CreditCardName", 15, saveExpenseTransactionRequest.Transaction.CreditCardName);
                cmd.AddString("@CurrencyID", 15, saveExpenseTransactionRequest.Transaction.CurrencyId);
                // ExchangeDateTime is split into separate date and time parameters, with
                // @ExchangeDate taking GetDate() and @ExchangeTime taking GetTime().
                cmd.AddDateTime("@ExchangeDate", saveExpenseTransactionRequest.Transaction.ExchangeDateTime.GetDate());
                cmd.AddDecimal7("@ExchangeRate", saveExpenseTransactionRequest.Transaction.ExchangeRate);
                cmd.AddString("@ExchangeTableID", 15, saveExpenseTransactionRequest.Transaction.ExchangeTableId);
                cmd.AddDateTime("@ExchangeTime", saveExpenseTransactionRequest.Transaction.ExchangeDateTime.GetTime());
                cmd.AddString("@FinancialInstitution", 80, saveExpenseTransactionRequest.Transaction.StatementTransaction?.FinancialInstitution ?? string.Empty);
                // Added without a value because it is read back after execution, where a null
                // result becomes 0.
                cmd.AddInt("@LinkedTransactionNumber");
                cmd.AddString("@NameOnCard", 40, saveExpenseTransactionRequest.Transaction.StatementTransaction?.NameOnCard ?? string.Empty);
                cmd.AddDecimal("@NontaxableAmount", saveExpenseTransactionRequest.Transaction.NontaxableAmount);
                cmd.AddDecimal("@OriginatingBillingExtendedAmount", saveExpenseTransactionRequest.Transaction.OriginatingBillingExtendedAmount);
                cmd.AddDecimal("@OriginatingBillingUnitAmount", saveExpenseTransactionRequest.Transaction.OriginatingBillingUnitAmount);
                cmd.AddDecimal("@OriginatingCostExtendedAmount", saveExpenseTransactionRequest.Transaction.OriginatingCostExtendedAmount);
                cmd.AddDecimal("@OriginatingCostUnitAmount", saveExpenseTransactionRequest.Transaction.OriginatingCostUnitAmount);
                cmd.AddString("@PayCodeID", 6, saveExpenseTransactionRequest.Transaction.PayCodeId);
                cmd.AddString("@PurchaseTaxID", 20, saveExpenseTransactionRequest.Transaction.PurchaseTaxId);
                // SubCostCategory is cast to short to fit the parameter type.
                cmd.AddShort("@SubCostCategory", (short)saveExpenseTransactionRequest.Transaction.SubCostCategory);
                cmd.AddDateTime("@SubmittedDateTime", saveExpenseTransactionRequest.Transaction.SubmittedDateTime);
                cmd.AddInt("@TaskNumber", saveExpenseTransactionRequest.Transaction.TaskNumber);
                cmd.AddDateTime("@TransactionDate", saveExpenseTransactionRequest.Transaction.TransactionDate);
                cmd.AddString("@TransactionDescription", 60, saveExpenseTransactionRequest.Transaction.TransactionDescription);
                cmd.AddString("@TransactionIDHash", 64, saveExpenseTransactionRequest.Transaction.StatementTransaction?.TransactionIdHash ?? string.Empty);
                // Added without a value like @LinkedTransactionNumber; the number assigned to the
                // saved transaction is read from it after execution.
                cmd.AddInt("@TransactionNumber");
                cmd.AddDecimal("@UserDefinedCurrency1", saveExpenseTransactionRequest.Transaction.UserDefinedCurrency1);
                cmd.AddDecimal("@UserDefinedCurrency2", saveExpenseTransactionRequest.Transaction.UserDefinedCurrency2);
                // A null user-defined date is sent as DateTimeExtensions.Empty rather than as
                // null.
                cmd.AddDateTime("@UserDefinedDate1", saveExpenseTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty);
                cmd.AddDateTime("@UserDefinedDate2", saveExpenseTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty);
                cmd.AddString("@UserDefinedString1", 20, saveExpenseTransactionRequest.Transaction.UserDefinedString1);
                cmd.AddString("@UserDefinedString2", 20, saveExpenseTransactionRequest.Transaction.UserDefinedString2);
                // The user ID comes from the caller's context, not from the request.
                cmd.AddString("@UserID", 15, context.UserId);
                cmd.AddString("@VendorInvoiceNumber", 20, saveExpenseTransactionRequest.Transaction.VendorInvoiceNumber);
                cmd.AddShort("@NoteOperation", (short)saveExpenseTransactionRequest.RecordNote.NoteOperation);
                // The note text is rewritten and capped at 32000 characters, following the same
                // pattern as the billing description.
                cmd.AddString("@NoteText", -1, saveExpenseTransactionRequest.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32000));
                // @Error and @ErrorMessage are bound without values and are read only after
                // execution, to decide between returning and throwing.
                cmd.AddBoolean("@Error");
                cmd.AddString("@ErrorMessage", 255);
                await cmd.ExecuteNonQueryAsync().ConfigureAwait(false);
                // Comparing with true makes a null flag count as no error.
                var error = cmd.GetBoolean("@Error") == true;
                var errorMessage = cmd.GetString("@ErrorMessage");
                // A missing number becomes 0, which the checks below treat as absent: 0 for the
                // transaction means failure, and 0 for the linked number means no link.
                var transactionNumber = cmd.GetInt("@TransactionNumber") ?? 0;
                var linkedTransactionNumber = cmd.GetInt("@LinkedTransactionNumber") ?? 0;

                if (!error)
                {
                    var hasStatementTransactions = false;

                    // The statement-transaction check runs only when the saved expense referenced
                    // a statement transaction; otherwise HasStatementTransactions stays false and
                    // no second query is made.
                    if (saveExpenseTransactionRequest.Transaction.StatementTransaction != null)
                    {
                        if ((await GetStatementTransactionsAsync(context).ConfigureAwait(false)).StatementTransactions.Count > 0)
                            hasStatementTransactions = true;
                    }

                    // The transaction number decides the outcome. If it is 120 and the linked
                    // number is 121, both are returned. If it is 120 and the linked number is 0 or
                    // negative, the linked number is reported as 0. If it is 0 or less, the method
                    // throws, whatever the linked number is.
                    if ((transactionNumber > 0) && (linkedTransactionNumber > 0))
                        return new SaveExpenseTransactionResponse
                        {
                            HasStatementTransactions = hasStatementTransactions,
                            LinkedTransactionNumber = linkedTransactionNumber,
                            TransactionNumber = transactionNumber
                        };
                    else
                    if (transactionNumber > 0)
                        return new SaveExpenseTransactionResponse
                        {
                            HasStatementTransactions = hasStatementTransactions,
                            LinkedTransactionNumber = 0,
                            TransactionNumber = transactionNumber
                        };
                    else
                    {
                        // The warning is logged under context.LoginUserId, while the saved record
                        // was bound to context.UserId.
                        await LogMessage.WarnAsync($"Error saving new expense transaction, returned invalid TransactionNumber: {transactionNumber}", context.LoginUserId).ConfigureAwait(false);
                        throw new Exception($"Error saving new expense transaction, returned invalid TransactionNumber: {transactionNumber}");
                    }
                }
                else
                {
                    // An error reported by the command wins over any numbers it returned: the
                    // message is logged and rethrown, and the statement-transaction check is
                    // skipped.
                    await LogMessage.WarnAsync(errorMessage, context.LoginUserId).ConfigureAwait(false);
                    throw new Exception(errorMessage);
                }
            }
        }
    }
}
