/*
 * Updates an existing expense transaction in the database from an UpdateExpenseTransactionRequest,
 * and on success applies any attachment changes. The transaction number is checked first. Then one
 * DataAccess connection and one SqlCommand are opened, and every request field is bound as a
 * parameter, along with three parameters that the SQL must fill: linked transaction number, error
 * flag and error message. After execution, those values decide the result. Success hands
 * attachment changes to CompanyModel and returns the transaction and linked numbers. Failure logs
 * a warning and throws.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense {
  using DataContracts.V2;
  using DataContracts.V2.TimeExpense;
  using Sql = IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql;
  using Shared.Extensions;
  using System;
  using System.Data.SqlClient;
  using System.Threading.Tasks;


  public partial class TimeExpenseModel {
    /// <summary>
    /// Returns a response holding the same transaction number it was given, plus a linked
    /// transaction number that the SQL may set. It throws both for a non-positive transaction
    /// number and when the SQL reports an error, so callers must handle exceptions instead of
    /// checking a status field.
    /// </summary>
    public static async Task<UpdateExpenseTransactionResponse> UpdateExpenseTransactionAsync(UpdateExpenseTransactionRequest updateExpenseTransactionRequest, DataAccessContext context) {
      int transactionNumber = updateExpenseTransactionRequest.Transaction.TransactionNumber;
      // A zero or negative number is rejected before any connection is opened. The warning is
      // logged under the caller's LoginUserId, and an exception with the same text is thrown.
      if (transactionNumber <= 0) {
        await Log.WarnAsync($"Error updating existing expense transaction, returned invalid TransactionNumber: {transactionNumber}", context.LoginUserId).ConfigureAwait(false);
        throw new Exception($"Error updating existing expense transaction, returned invalid TransactionNumber: {transactionNumber}");
      }

      // The connection and command are disposed when the method leaves these blocks, including on
      // the thrown-error path. The attachment update at the end also runs while both are still
      // open.
      using (DataAccess dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false)) {
        using (SqlCommand command = dataAccess.CreateSqlCommand(Sql.UpdateExpenseTransaction)) {
          // This value comes from application settings, not from the request, so it is the same
          // for every caller.
          command.AddDecimal    ("@AllowableVarianceMinimum"           , DataAccess.AppSettings.AllowableVarianceMinimum                                                                          );
          // The billing description has its line endings replaced with LineEnding.Cr and is passed
          // through Truncate(500). It is bound with size -1, unlike the fixed sizes used for most
          // other strings.
          command.AddString     ("@BillingDescription"                 , -1,  updateExpenseTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings(LineEnding.Cr).Truncate(500)     );
          command.AddDecimal    ("@BillingExtendedAmount"              , updateExpenseTransactionRequest.Transaction.BillingExtendedAmount                                                        );
          command.AddDecimal    ("@BillingQuantity"                    , updateExpenseTransactionRequest.Transaction.BillingQuantity                                                              );
          command.AddDecimal    ("@BillingUnitAmount"                  , updateExpenseTransactionRequest.Transaction.BillingUnitAmount                                                            );
          command.AddDecimal    ("@CostExtendedAmount"                 , updateExpenseTransactionRequest.Transaction.CostExtendedAmount                                                           );
          command.AddDecimal    ("@CostQuantity"                       , updateExpenseTransactionRequest.Transaction.CostQuantity                                                                 );
          command.AddDecimal    ("@CostUnitAmount"                     , updateExpenseTransactionRequest.Transaction.CostUnitAmount                                                               );
          command.AddString     ("@CreditCardName"                     , 15,  updateExpenseTransactionRequest.Transaction.CreditCardName                                                          );
          command.AddString     ("@CurrencyID"                         , 15,  updateExpenseTransactionRequest.Transaction.CurrencyId                                                              );
          // The single ExchangeDateTime is split into two parameters, its GetDate() part here and
          // its GetTime() part for @ExchangeTime below.
          command.AddDateTime   ("@ExchangeDate"                       , updateExpenseTransactionRequest.Transaction.ExchangeDateTime.GetDate()                                                   );
          command.AddDecimal7   ("@ExchangeRate"                       , updateExpenseTransactionRequest.Transaction.ExchangeRate                                                                 );
          command.AddString     ("@ExchangeTableID"                    , 15,  updateExpenseTransactionRequest.Transaction.ExchangeTableId                                                         );
          command.AddDateTime   ("@ExchangeTime"                       , updateExpenseTransactionRequest.Transaction.ExchangeDateTime.GetTime()                                                   );
          // No value is supplied. The SQL is expected to set it, and it is read back after
          // execution to fill LinkedTransactionNumber in the response.
          command.AddInt        ("@LinkedTransactionNumber"                                                                                                                                 );
          command.AddDecimal    ("@NontaxableAmount"                   , updateExpenseTransactionRequest.Transaction.NontaxableAmount                                                             );
          command.AddDecimal    ("@OriginatingBillingExtendedAmount"   , updateExpenseTransactionRequest.Transaction.OriginatingBillingExtendedAmount                                            );
          command.AddDecimal    ("@OriginatingBillingUnitAmount"       , updateExpenseTransactionRequest.Transaction.OriginatingBillingUnitAmount                                                );
          command.AddDecimal    ("@OriginatingCostExtendedAmount"      , updateExpenseTransactionRequest.Transaction.OriginatingCostExtendedAmount                                               );
          command.AddDecimal    ("@OriginatingCostUnitAmount"          , updateExpenseTransactionRequest.Transaction.OriginatingCostUnitAmount                                                   );
          command.AddString     ("@PayCodeID"                          , 6,   updateExpenseTransactionRequest.Transaction.PayCodeId                                                              );
          command.AddString     ("@PurchaseTaxID"                      , 20,  updateExpenseTransactionRequest.Transaction.PurchaseTaxId                                                          );
          command.AddString     ("@ReasonCodeID"                       , 20,  updateExpenseTransactionRequest.Transaction.ReasonCodeId                                                            );
          // The reason note gets the same line-ending treatment, with both the parameter size and
          // the Truncate limit set to 264.
          command.AddString     ("@ReasonNote"                         , 264, updateExpenseTransactionRequest.Transaction.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264)             );
          command.AddInt        ("@RespondToMessageNumber"             , updateExpenseTransactionRequest.Transaction.RespondToMessageNumber                                                       );
          // SubCostCategory is cast to short to match AddShort. @NoteOperation below is handled
          // the same way.
          command.AddShort      ("@SubCostCategory"                    , (short)updateExpenseTransactionRequest.Transaction.SubCostCategory                                                       );
          command.AddInt        ("@TaskNumber"                         , updateExpenseTransactionRequest.Transaction.TaskNumber                                                                   );
          command.AddDateTime   ("@TransactionDate"                    , updateExpenseTransactionRequest.Transaction.TransactionDate                                                              );
          command.AddString     ("@TransactionDescription"             , 60,  updateExpenseTransactionRequest.Transaction.TransactionDescription                                                  );
          // This uses the local value already checked to be positive, so the row being updated is
          // the validated one.
          command.AddInt        ("@TransactionNumber"                  , transactionNumber                                                                                                        );
          command.AddDecimal    ("@UserDefinedCurrency1"               , updateExpenseTransactionRequest.Transaction.UserDefinedCurrency1                                                         );
          command.AddDecimal    ("@UserDefinedCurrency2"               , updateExpenseTransactionRequest.Transaction.UserDefinedCurrency2                                                         );
          // A null user-defined date is sent as DateTimeExtensions.Empty rather than left null.
          // @UserDefinedDate2 follows the same rule.
          command.AddDateTime   ("@UserDefinedDate1"                   , updateExpenseTransactionRequest.Transaction.UserDefinedDate1                                            ?? DateTimeExtensions.Empty);
          command.AddDateTime   ("@UserDefinedDate2"                   , updateExpenseTransactionRequest.Transaction.UserDefinedDate2                                            ?? DateTimeExtensions.Empty);
          command.AddString     ("@UserDefinedString1"                 , 20,  updateExpenseTransactionRequest.Transaction.UserDefinedString1                                                      );
          command.AddString     ("@UserDefinedString2"                 , 20,  updateExpenseTransactionRequest.Transaction.UserDefinedString2                                                      );
          // The user ID written to the database comes from the request. context.LoginUserId is
          // used only for logging.
          command.AddString     ("@UserID"                             , 15,  updateExpenseTransactionRequest.UserId                                                                              );
          command.AddString     ("@VendorInvoiceNumber"                , 20,  updateExpenseTransactionRequest.Transaction.VendorInvoiceNumber                                                     );          
          command.AddShort      ("@NoteOperation"                      , (short)updateExpenseTransactionRequest.RecordNote.NoteOperation                                                          );
          // The note text is bound with size -1 and truncated at 32_000 after its line endings are
          // replaced.
          command.AddString     ("@NoteText"                           , -1,  updateExpenseTransactionRequest.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32_000)             );
          // @Error and @ErrorMessage are added without input values. The SQL reports its outcome
          // through them, and they are read back after execution.
          command.AddBoolean    ("@Error"                                                                                                                                                   );
          command.AddString     ("@ErrorMessage"                       , 255                                                                                                                       );

          // The affected-row count returned here is ignored. Success or failure is judged only
          // from @Error.
          await command.ExecuteNonQueryAsync().ConfigureAwait(false);

          // Comparing with true means any other result, including a null flag, counts as success.
          bool   error      = command.GetBoolean("@Error") == true;
          string errMessage = command.GetString ("@ErrorMessage");
          // A missing linked transaction number becomes 0 through the ?? operator.
          int    linkedTransactionNumber = command.GetInt("@LinkedTransactionNumber") ?? 0;

          if (!error) {
            // Attachments are processed only after a successful update, and only when the list is
            // non-null and non-empty. A null ChangedAttachments counts as zero items.
            if((updateExpenseTransactionRequest.ChangedAttachments?.Count ?? 0) > 0){
              // The request reuses the validated transaction number. CompanyId and UserId are
              // empty strings, and DeleteAllAttachments is false, so only the listed changes are
              // passed on.
              await CompanyModel.ChangeAttachmentsAsync(new ChangeAttachmentsRequest{ ChangedAttachments = updateExpenseTransactionRequest.ChangedAttachments, CompanyId = string.Empty, DeleteAllAttachments = false, TransactionNumber = transactionNumber, UserId = string.Empty }, context).ConfigureAwait(false);
            }
            // Any linked number not above zero is reported as 0. For example, -1 from the SQL
            // becomes 0, while 42 is returned unchanged.
            return linkedTransactionNumber > 0 ? new UpdateExpenseTransactionResponse { LinkedTransactionNumber = linkedTransactionNumber, TransactionNumber = transactionNumber } : 
                                                 new UpdateExpenseTransactionResponse { LinkedTransactionNumber = 0                     , TransactionNumber = transactionNumber };
          }
          else {
            // If the SQL set @Error but left no message, a fixed fallback text is used. The same
            // text is logged under LoginUserId and then thrown.
            await Log.WarnAsync(errMessage ?? "Unexpected error updating existing expense transaction", context.LoginUserId).ConfigureAwait(false);
            throw new Exception(errMessage ?? "Unexpected error updating existing expense transaction");
          }
        }
      }
    }

  }

}
