namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense {
  using Data.Shared;
  using DataContracts.Shared;
  using DataContracts.V2;
  using DataContracts.V2.Homepage;
  using DataContracts.V2.TimeExpense;
  using Invoice;
  using Shared.Extensions;
  using System;
  using System.Data.SqlClient;
  using System.Threading.Tasks;


  public partial class TimeExpenseModel {
    public async Task<UpdateExpenseTransactionResponse> UpdateExpenseTransactionAsync(UpdateExpenseTransactionRequest updateExpenseTransactionRequest, DataAccessContext context) {
      int transactionNumber = updateExpenseTransactionRequest.Transaction.TransactionNumber;
      // Zero and negative numbers are rejected before any connection is opened, so a bad request
      // never reaches the database. The same text is logged and then thrown.
      if (transactionNumber <= 0) {
        await Log.WarnAsync($"Error updating existing expense transaction, returned invalid TransactionNumber: {transactionNumber}", context.LoginUserId).ConfigureAwait(false);
        throw new Exception($"Error updating existing expense transaction, returned invalid TransactionNumber: {transactionNumber}");
      }

      // Both the data access object and the command are disposed on every path, including the
      // throws below.
      using (DataAccess dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false)) {
        using (SqlCommand command = dataAccess.CreateSqlCommand(Sql.UpdateExpenseTransaction)) {
          // This minimum comes from application settings, not from the request, so every caller is
          // checked against the same figure.
          command.AddDecimal    ("@AllowableVarianceMinimum"           , DataAccess.AppSettings.AllowableVarianceMinimum                                                                          );
          // Line endings are converted to CR before truncation, so the 500-character limit counts
          // the converted text. For example, "a\r\nb" becomes "a\rb", which is 3 characters rather
          // than 4. A size of -1 sends the value as an unbounded string.
          command.AddString     ("@BillingDescription"                 , -1,  updateExpenseTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings(LineEnding.Cr).Truncate(500)     );
          command.AddDecimal    ("@BillingExtendedAmount"              , updateExpenseTransactionRequest.Transaction.BillingExtendedAmount                                                        );
          command.AddDecimal    ("@BillingQuantity"                    , updateExpenseTransactionRequest.Transaction.BillingQuantity                                                              );
          command.AddDecimal    ("@BillingUnitAmount"                  , updateExpenseTransactionRequest.Transaction.BillingUnitAmount                                                            );
          command.AddDecimal    ("@CostExtendedAmount"                 , updateExpenseTransactionRequest.Transaction.CostExtendedAmount                                                           );
          command.AddDecimal    ("@CostQuantity"                       , updateExpenseTransactionRequest.Transaction.CostQuantity                                                                 );
          command.AddDecimal    ("@CostUnitAmount"                     , updateExpenseTransactionRequest.Transaction.CostUnitAmount                                                               );
          command.AddString     ("@CreditCardName"                     , 15,  updateExpenseTransactionRequest.Transaction.CreditCardName                                                          );
          command.AddString     ("@CurrencyID"                         , 15,  updateExpenseTransactionRequest.Transaction.CurrencyId                                                              );
          // The single ExchangeDateTime is split into separate date and time parameters.
          // @ExchangeTime below carries the time part of the same value.
          command.AddDateTime   ("@ExchangeDate"                       , updateExpenseTransactionRequest.Transaction.ExchangeDateTime.GetDate()                                                   );
          command.AddDecimal7   ("@ExchangeRate"                       , updateExpenseTransactionRequest.Transaction.ExchangeRate                                                                 );
          command.AddString     ("@ExchangeTableID"                    , 15,  updateExpenseTransactionRequest.Transaction.ExchangeTableId                                                         );
          command.AddDateTime   ("@ExchangeTime"                       , updateExpenseTransactionRequest.Transaction.ExchangeDateTime.GetTime()                                                   );
          // This parameter is added with no input value. The stored command fills it, and the
          // value is read back after execution once the other outputs are read.
          command.AddInt        ("@LinkedTransactionNumber"                                                                                                                                 );
          command.AddDecimal    ("@NontaxableAmount"                   , updateExpenseTransactionRequest.Transaction.NontaxableAmount                                                             );
          command.AddDecimal    ("@OriginatingBillingExtendedAmount"   , updateExpenseTransactionRequest.Transaction.OriginatingBillingExtendedAmount                                            );
          command.AddDecimal    ("@OriginatingBillingUnitAmount"       , updateExpenseTransactionRequest.Transaction.OriginatingBillingUnitAmount                                                );
          command.AddDecimal    ("@OriginatingCostExtendedAmount"      , updateExpenseTransactionRequest.Transaction.OriginatingCostExtendedAmount                                               );
          command.AddDecimal    ("@OriginatingCostUnitAmount"          , updateExpenseTransactionRequest.Transaction.OriginatingCostUnitAmount                                                   );
          command.AddString     ("@PayCodeID"                          , 6,   updateExpenseTransactionRequest.Transaction.PayCodeId                                                              );
          command.AddString     ("@PurchaseTaxID"                      , 20,  updateExpenseTransactionRequest.Transaction.PurchaseTaxId                                                          );
          command.AddString     ("@ReasonCodeID"                       , 20,  updateExpenseTransactionRequest.Transaction.ReasonCodeId                                                            );
          // The parameter size and the truncation length are both 264. Changing one without the
          // other makes the database side cut the value differently.
          command.AddString     ("@ReasonNote"                         , 264, updateExpenseTransactionRequest.Transaction.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264)             );
          command.AddInt        ("@RespondToMessageNumber"             , updateExpenseTransactionRequest.Transaction.RespondToMessageNumber                                                       );
          // The sub-cost category enum is narrowed to short. Any value outside the short range
          // would wrap during the cast.
          command.AddShort      ("@SubCostCategory"                    , (short)updateExpenseTransactionRequest.Transaction.SubCostCategory                                                       );
          command.AddInt        ("@TaskNumber"                         , updateExpenseTransactionRequest.Transaction.TaskNumber                                                                   );
          command.AddDateTime   ("@TransactionDate"                    , updateExpenseTransactionRequest.Transaction.TransactionDate                                                              );
          command.AddString     ("@TransactionDescription"             , 60,  updateExpenseTransactionRequest.Transaction.TransactionDescription                                                  );
          // The already validated number is reused here, so the checked value and the value sent
          // are always the same.
          command.AddInt        ("@TransactionNumber"                  , transactionNumber                                                                                                        );
          command.AddDecimal    ("@UserDefinedCurrency1"               , updateExpenseTransactionRequest.Transaction.UserDefinedCurrency1                                                         );
          command.AddDecimal    ("@UserDefinedCurrency2"               , updateExpenseTransactionRequest.Transaction.UserDefinedCurrency2                                                         );
          // A missing user-defined date is sent as the DateTimeExtensions.Empty value, not as a
          // database null.
          command.AddDateTime   ("@UserDefinedDate1"                   , updateExpenseTransactionRequest.Transaction.UserDefinedDate1                                            ?? DateTimeExtensions.Empty);
          command.AddDateTime   ("@UserDefinedDate2"                   , updateExpenseTransactionRequest.Transaction.UserDefinedDate2                                            ?? DateTimeExtensions.Empty);
          command.AddString     ("@UserDefinedString1"                 , 20,  updateExpenseTransactionRequest.Transaction.UserDefinedString1                                                      );
          command.AddString     ("@UserDefinedString2"                 , 20,  updateExpenseTransactionRequest.Transaction.UserDefinedString2                                                      );
          // The user ID is taken from the request rather than from the transaction.
          command.AddString     ("@UserID"                             , 15,  updateExpenseTransactionRequest.UserId                                                                              );
          command.AddString     ("@VendorInvoiceNumber"                , 20,  updateExpenseTransactionRequest.Transaction.VendorInvoiceNumber                                                     );          
          // The note operation enum is sent as a short, so its values must fit the smallint range.
          command.AddShort      ("@NoteOperation"                      , (short)updateExpenseTransactionRequest.RecordNote.NoteOperation                                                          );
          // Note text is capped at 32,000 characters after line endings are converted to CR. The
          // parameter itself is unbounded (-1).
          command.AddString     ("@NoteText"                           , -1,  updateExpenseTransactionRequest.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32_000)             );
          // @Error and @ErrorMessage are output slots with no input value. The stored command
          // reports failure through them rather than by raising a SQL error, so both must be
          // checked after execution.
          command.AddBoolean    ("@Error"                                                                                                                                                   );
          // The message slot holds at most 255 characters, so any longer text from the stored
          // command arrives cut short.
          command.AddString     ("@ErrorMessage"                       , 255                                                                                                                       );

          await command.ExecuteNonQueryAsync().ConfigureAwait(false);

          bool   error      = command.GetBoolean("@Error");
          string errMessage = command.GetString ("@ErrorMessage");
          // Outputs can only be read after ExecuteNonQueryAsync has completed. A null linked
          // number becomes 0, so callers always get an int.
          int    linkedTransactionNumber = command.GetIntOrNull("@LinkedTransactionNumber") ?? 0;

          if (!error) {
            // Attachments are changed only after the database has accepted the update, so a
            // rejected edit leaves attachments untouched. A null list and an empty list are both
            // skipped.
            if((updateExpenseTransactionRequest.ChangedAttachments?.Count ?? 0) > 0){
              // Only the transaction number and the changed attachments identify the work here.
              // Company and user are passed as empty strings, and existing attachments are never
              // deleted wholesale.
              await CompanyModel.ChangeAttachmentsAsync(new ChangeAttachmentsRequest{ ChangedAttachments = updateExpenseTransactionRequest.ChangedAttachments, CompanyId = string.Empty, DeleteAllAttachments = false, TransactionNumber = transactionNumber, UserId = string.Empty }, context).ConfigureAwait(false);
            }
            // Only a positive linked number is passed through. Zero and negative values are both
            // reported as 0, so for example -3 comes back as 0.
            return linkedTransactionNumber > 0 ? new UpdateExpenseTransactionResponse { LinkedTransactionNumber = linkedTransactionNumber, TransactionNumber = transactionNumber } : 
                                                 new UpdateExpenseTransactionResponse { LinkedTransactionNumber = 0                     , TransactionNumber = transactionNumber };
          }
          else {
            // When the database sets @Error but leaves no message, a fixed fallback text is used.
            // The same text is both logged and thrown.
            await Log.WarnAsync(errMessage ?? "Unexpected error updating existing expense transaction", context.LoginUserId).ConfigureAwait(false);
            throw new Exception(errMessage ?? "Unexpected error updating existing expense transaction");
          }
        }
      }
    }

    /// <summary>
    /// Saves edits to one existing time entry through the stored command, then applies any
    /// attachment changes. On success it returns a response with Error false. A database-reported
    /// failure is logged and thrown instead of being returned in the response.
    /// </summary>
    public async Task<UpdateTimeTransactionResponse> UpdateTimeTransactionAsync(UpdateTimeTransactionRequest updateTimeTransactionRequest, DataAccessContext context) {
      using (DataAccess dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false)) {
        using (SqlCommand command = dataAccess.CreateSqlCommand(Sql.UpdateTimeTransaction)) {
          // The number is read once and reused both for the command and for the attachment
          // request.
          int transactionNumber = updateTimeTransactionRequest.Transaction.TransactionNumber;
          command.AddString     ("@AdjustmentTypeID"                   , 8,       updateTimeTransactionRequest.Transaction.AdjustmentTypeId                                                      );
          command.AddDecimal    ("@AllowableVarianceMinimum"           ,          DataAccess.AppSettings.AllowableVarianceMinimum                                                                );
          command.AddDecimal    ("@BillingExtendedAmount"              ,          updateTimeTransactionRequest.Transaction.BillingExtendedAmount                                                 );
          command.AddDecimal    ("@BillingRegularQuantity"             ,          updateTimeTransactionRequest.Transaction.BillingRegularQuantity                                                );
          command.AddDecimal    ("@BillingOvertimeQuantity"            ,          updateTimeTransactionRequest.Transaction.BillingOvertimeQuantity                                               );
          command.AddDecimal    ("@BillingUnitAmount"                  ,          updateTimeTransactionRequest.Transaction.BillingUnitAmount                                                     );
          command.AddDecimal    ("@CostExtendedAmount"                 ,          updateTimeTransactionRequest.Transaction.CostExtendedAmount                                                    );
          command.AddDecimal    ("@CostRegularQuantity"                ,          updateTimeTransactionRequest.Transaction.CostRegularQuantity                                                   );
          command.AddDecimal    ("@CostOvertimeQuantity"               ,          updateTimeTransactionRequest.Transaction.CostOvertimeQuantity                                                  );
          command.AddDecimal    ("@CostUnitAmount"                     ,          updateTimeTransactionRequest.Transaction.CostUnitAmount                                                        );
          command.AddString     ("@CurrencyID"                         , 15,      updateTimeTransactionRequest.Transaction.CurrencyId                                                            );
          // The single ExchangeDateTime is split into date and time parameters, with @ExchangeTime
          // carrying the time part.
          command.AddDateTime   ("@ExchangeDate"                       ,          updateTimeTransactionRequest.Transaction.ExchangeDateTime.GetDate()                                            );
          command.AddDecimal7   ("@ExchangeRate"                       ,          updateTimeTransactionRequest.Transaction.ExchangeRate                                                          );
          command.AddString     ("@ExchangeTableID"                    , 15,      updateTimeTransactionRequest.Transaction.ExchangeTableId                                                       );
          command.AddDateTime   ("@ExchangeTime"                       ,          updateTimeTransactionRequest.Transaction.ExchangeDateTime.GetTime()                                            );
          command.AddString     ("@EmployeeID"                         , 15,      updateTimeTransactionRequest.Transaction.EmployeeId                                                            );
          // This parameter is added with no input value, and the stored command may fill it. Its
          // result is not read back in this method.
          command.AddInt        ("@LinkedTransactionNumber"                                                                                                                              );
          // A missing mileage end date is sent as the DateTimeExtensions.Empty value, not as a
          // database null.
          command.AddDateTime   ("@MileageEndDate"                     ,          updateTimeTransactionRequest.Transaction.MileageEndDate                   ?? DateTimeExtensions.Empty          );
          command.AddDecimal    ("@MileageEndReading"                  ,          updateTimeTransactionRequest.Transaction.MileageEndReading                                                     );
          command.AddDecimal    ("@NontaxableAmount"                   ,          updateTimeTransactionRequest.Transaction.NontaxableAmount                                                      );
          command.AddDecimal    ("@OriginatingBillingRegularExtendedAmount" ,     updateTimeTransactionRequest.Transaction.OriginatingBillingRegularExtendedAmount                               );
          command.AddDecimal    ("@OriginatingBillingOvertimeExtendedAmount",     updateTimeTransactionRequest.Transaction.OriginatingBillingOvertimeExtendedAmount                              );
          command.AddDecimal    ("@OriginatingBillingUnitAmount"       ,          updateTimeTransactionRequest.Transaction.OriginatingBillingUnitAmount                                          );
          command.AddDecimal    ("@OriginatingCostRegularExtendedAmount" ,        updateTimeTransactionRequest.Transaction.OriginatingCostRegularExtendedAmount                                  );
          command.AddDecimal    ("@OriginatingCostOvertimeExtendedAmount",        updateTimeTransactionRequest.Transaction.OriginatingCostOvertimeExtendedAmount                                 );
          command.AddDecimal    ("@OriginatingCostUnitAmount"          ,          updateTimeTransactionRequest.Transaction.OriginatingCostUnitAmount                                             );
          command.AddString     ("@PayCodeID"                          , 6,       updateTimeTransactionRequest.Transaction.PayCodeId                                                             );
          command.AddString     ("@PurchaseTaxID"                      , 20,      updateTimeTransactionRequest.Transaction.PurchaseTaxId                                                         );
          command.AddString     ("@ReasonCodeID"                       , 20,      updateTimeTransactionRequest.Transaction.ReasonCodeId                                                           );
          // Line endings are converted to CR before cutting to 264 characters, which matches the
          // parameter size.
          command.AddString     ("@ReasonNote"                         , 264, updateTimeTransactionRequest.Transaction.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264)            );
          command.AddInt        ("@RespondToMessageNumber"             ,          updateTimeTransactionRequest.Transaction.RespondToMessageNumber                                                );
          command.AddShort      ("@SubCostCategory"                    ,  (short)updateTimeTransactionRequest.Transaction.SubCostCategory                                                       );
          command.AddInt        ("@TaskNumber"                         ,          updateTimeTransactionRequest.Transaction.TaskNumber                                                            );
          command.AddDateTime   ("@TransactionDate"                    ,          updateTimeTransactionRequest.Transaction.TransactionDate                                                       );
          command.AddDecimal    ("@TransactionHours"                   ,          updateTimeTransactionRequest.Transaction.TransactionHours                                                      );

          command.AddString     ("@TransactionDescription"             , 60,      updateTimeTransactionRequest.Transaction.TransactionDescription                                                );
          command.AddInt        ("@TransactionNumber"                  , transactionNumber                                                                                                    );
          command.AddString     ("@TransactionTypeID"                  , 8,       updateTimeTransactionRequest.Transaction.TransactionTypeId                                                     );
          command.AddDecimal    ("@UserDefinedCurrency1"               ,          updateTimeTransactionRequest.Transaction.UserDefinedCurrency1                                                  );
          command.AddDecimal    ("@UserDefinedCurrency2"               ,          updateTimeTransactionRequest.Transaction.UserDefinedCurrency2                                                  );
          command.AddDateTime   ("@UserDefinedDate1"                   ,          updateTimeTransactionRequest.Transaction.UserDefinedDate1                                                      );
          command.AddDateTime   ("@UserDefinedDate2"                   ,          updateTimeTransactionRequest.Transaction.UserDefinedDate2                                                      );
          command.AddString     ("@UserDefinedString1"                 , 20,      updateTimeTransactionRequest.Transaction.UserDefinedString1                                                    );
          command.AddString     ("@UserDefinedString2"                 , 20,      updateTimeTransactionRequest.Transaction.UserDefinedString2                                                    );
          command.AddString     ("@UserID"                             , 15,      updateTimeTransactionRequest.UserId                                                                            );
          command.AddBoolean    ("@WorkCompleted"                      ,          updateTimeTransactionRequest.Transaction.WorkCompleted                                                         );
            
          command.AddShort      ("@NoteOperation"                      , (short)updateTimeTransactionRequest.RecordNote.NoteOperation                                                            );
          // Note text is converted to CR line endings and then capped at 32,000 characters. The
          // parameter is unbounded (-1).
          command.AddString     ("@NoteText"                           , -1, updateTimeTransactionRequest.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32_000)                 );
          command.AddBoolean    ("@Error"                                                                                                                                                   );
          command.AddString     ("@ErrorMessage"                       , 255                                                                                                                       );

          await command.ExecuteNonQueryAsync().ConfigureAwait(false);

          // These outputs are valid only after execution. The stored command signals failure here
          // instead of raising an error.
          bool   error      = command.GetBoolean("@Error");
          string errMessage = command.GetString ("@ErrorMessage");

          if (!error) {
            // Attachment changes run only after a successful update. A null list and an empty list
            // are both skipped.
            if((updateTimeTransactionRequest.ChangedAttachments?.Count ?? 0) > 0){
              await CompanyModel.ChangeAttachmentsAsync(new ChangeAttachmentsRequest{ ChangedAttachments = updateTimeTransactionRequest.ChangedAttachments, CompanyId = string.Empty, DeleteAllAttachments = false, TransactionNumber = transactionNumber, UserId = string.Empty }, context).ConfigureAwait(false);
            }
            return new UpdateTimeTransactionResponse { Error = false, ErrorMessage = null};
          }
          else {
            // When no message is returned, a fixed fallback text is used for both the log entry
            // and the exception.
            await Log.WarnAsync(errMessage ?? "Unexpected error updating existing time transaction", context.LoginUserId).ConfigureAwait(false);
            throw new Exception(errMessage ?? "Unexpected error updating existing time transaction");
          }
        }
      }
    }

  }

}
