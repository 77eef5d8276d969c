/*
 * Updates an existing time transaction by sending the transaction's fields, the caller's user id
 * and a record-note operation through the SQL command named by Sql.UpdateTimeTransaction, then
 * reading an error flag and message back from the command. A transaction number of zero or less is
 * logged as a warning and thrown before any database work. A database-reported error is also
 * logged and thrown. Otherwise any changed attachments are passed to CompanyModel, and the
 * response echoes the same transaction number.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
    using Sql = IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql;

    public partial class TimeExpenseModel
    {
		//Async
		public static async Task<UpdateTimeTransactionResponse> UpdateTimeTransactionAsync(UpdateTimeTransactionRequest updateTimeTransactionRequest, DataAccessContext context)
		{
			var transactionNumber = updateTimeTransactionRequest.Transaction.TransactionNumber;

			// Zero or negative numbers skip this block and reach the warning and throw at the end
			// of the method.
			if (transactionNumber > 0)
			{
				using (var data = await DataAccess.CreateAsync(context, authorization: false).ConfigureAwait(false))
				using (var command = data.CreateSqlCommand(Sql.UpdateTimeTransaction))
				{
					// Line endings are converted to carriage returns before truncating, so the
					// 500-character cap counts the converted text; the size is -1, so only
					// Truncate limits the length.
					command.AddString("@BillingDescription", -1, updateTimeTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings(LineEnding.Cr).Truncate(500));
					command.AddDecimal("@BillingQuantity", updateTimeTransactionRequest.Transaction.BillingQuantity);
					command.AddDecimal("@BillingUnitAmount", updateTimeTransactionRequest.Transaction.BillingUnitAmount);
					command.AddDecimal("@CostQuantity", updateTimeTransactionRequest.Transaction.CostQuantity);
					command.AddDecimal("@CostUnitAmount", updateTimeTransactionRequest.Transaction.CostUnitAmount);
					command.AddString("@PayCodeID", 6, updateTimeTransactionRequest.Transaction.PayCodeId);
					command.AddDecimal("@PayrollQuantity", updateTimeTransactionRequest.Transaction.PayrollQuantity);
					command.AddString("@ReasonCodeID", 20, updateTimeTransactionRequest.Transaction.ReasonCodeId);
					// Same normalization as the billing description, with the truncate length
					// matching the declared size of 264.
					command.AddString("@ReasonNote", 264, updateTimeTransactionRequest.Transaction.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264));
					command.AddInt("@RespondToMessageNumber", updateTimeTransactionRequest.Transaction.RespondToMessageNumber);
					command.AddShort("@SubCostCategory", (short)updateTimeTransactionRequest.Transaction.SubCostCategory);
					command.AddInt("@TaskNumber", updateTimeTransactionRequest.Transaction.TaskNumber);
					command.AddDateTime("@TransactionDate", updateTimeTransactionRequest.Transaction.TransactionDate);
					command.AddString("@TransactionDescription", 60, updateTimeTransactionRequest.Transaction.TransactionDescription);
					command.AddInt("@TransactionNumber", transactionNumber);
					command.AddDecimal("@UserDefinedCurrency1", updateTimeTransactionRequest.Transaction.UserDefinedCurrency1);
					command.AddDecimal("@UserDefinedCurrency2", updateTimeTransactionRequest.Transaction.UserDefinedCurrency2);
					// A null optional date is sent as DateTimeExtensions.Empty rather than as a
					// database null.
					command.AddDateTime("@UserDefinedDate1", updateTimeTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty);
					command.AddDateTime("@UserDefinedDate2", updateTimeTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty);
					command.AddString("@UserDefinedString1", 20, updateTimeTransactionRequest.Transaction.UserDefinedString1);
					command.AddString("@UserDefinedString2", 20, updateTimeTransactionRequest.Transaction.UserDefinedString2);
					command.AddString("@UserID", 15, updateTimeTransactionRequest.UserId);
					// RecordNote must be present on the request, because its members are read
					// directly here and on the next line.
					command.AddShort("@NoteOperation", (short)updateTimeTransactionRequest.RecordNote.NoteOperation);
					command.AddString("@NoteText", -1, updateTimeTransactionRequest.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32000));
					// These two parameters get no input value; they are read back after execution
					// to detect a failed update.
					command.AddBoolean("@Error");
					command.AddString("@ErrorMessage", 255);

					await command.ExecuteNonQueryAsync().ConfigureAwait(false);

					// Comparing with true makes a null flag count as no error.
					var hasError = command.GetBoolean("@Error") == true;
					var errorMessage = command.GetString("@ErrorMessage");

					if (hasError)
					{
						// The same text is logged and thrown, with a generic message used when the
						// command returned none.
						await Log.WarnAsync(errorMessage ?? "Unexpected error updating existing time transaction", context.LoginUserId)
							.ConfigureAwait(false);

						throw new Exception(errorMessage ?? "Unexpected error updating existing time transaction");
					}

					// A null list counts as no attachments, and attachments are only touched after
					// the update has reported no error.
					if (updateTimeTransactionRequest.ChangedAttachments?.Count > 0)
					{
						// The changes are tied to this transaction number, with company id and
						// user id sent as empty strings.
						await CompanyModel.ChangeAttachmentsAsync(new ChangeAttachmentsRequest { ChangedAttachments = updateTimeTransactionRequest.ChangedAttachments, CompanyId = string.Empty, DeleteAllAttachments = false, TransactionNumber = transactionNumber, UserId = string.Empty }, context).ConfigureAwait(false);
					}

					return new UpdateTimeTransactionResponse { TransactionNumber = transactionNumber };
				}
			}

			// Reached only when the incoming transaction number was not positive.
			await Log.WarnAsync(string.Format("Error updating existing time transaction, returned invalid TransactionNumber: {0}", transactionNumber), context.LoginUserId)
				.ConfigureAwait(false);

			throw new Exception(string.Format("Error updating existing time transaction, returned invalid TransactionNumber: {0}", transactionNumber));
		}
	}
}
