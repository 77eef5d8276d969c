/*
 * Saves one time or expense transaction by choosing one of six SQL commands from the transaction
 * type, whether the transaction number is zero (new) or not (existing), and, for time only, the
 * UseDefaultValues flag. Each branch binds request fields as parameters, executes the command,
 * then reads back @Error, @ErrorMessage and @TransactionNumber (plus @LinkedTransactionNumber for
 * expenses). It turns them into a SaveTransactionResponse that carries either the saved number or
 * a message. After a successful update, changed attachments are passed to ChangeAttachments. After
 * a new expense that came from a statement line, TimeExpense_GetStatementTransactions is queried
 * to set HasStatementTransactions. Exceptions raised inside the database block are logged and
 * converted into message responses instead of reaching the caller.
 */
using System;
using System.Data.SqlClient;
using System.ServiceModel;

using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
	#region WCF Methods

	public partial class ProjectCostService
	{
		/// <summary>
		/// The result is built one of two ways: from a transaction number (and optionally a linked
		/// number) on success, or from a message string on failure. The six branch conditions do
		/// not overlap, and each branch returns from inside its own using block, so at most one SQL
		/// command runs per call.
		/// </summary>
		public SaveTransactionResponse TimeExpense_SaveTransaction(SaveTransactionRequest saveTransactionRequest)
		{
			Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "Start");

			// A null request leaves nothing to save, so the raw incoming message text is logged to
			// show what the client actually sent, and a message response is returned before any
			// database work.
			if (saveTransactionRequest == null)
			{
				var request = OperationContext.Current.RequestContext.RequestMessage.ToString();
				Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), $"SaveTransactionRequest is null\r\n{request}");
				return new SaveTransactionResponse("SaveTransactionRequest is null");
			}

			// Declared outside the try so the catch blocks at the end can read
			// context.LoginUserId; it is always assigned by then, because the catch below returns.
			DataAccessContext context;

			try
			{
				// Any failure while resolving the data access context becomes a "Context error:"
				// response carrying the exception text, and no database command is attempted.
				context = GetDataAccessContext(saveTransactionRequest);
			}
			catch (Exception e)
			{
				var request = OperationContext.Current.RequestContext.RequestMessage.ToString();
				Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), $"Context error: {e.Message}\r\n{request}");
				return new SaveTransactionResponse($"Context error: {e.Message}");
			}
			
			// A single DataAccess is opened and disposed by the using block. Every branch returns
			// from inside it, so disposal happens before the response reaches the caller.
			try
			{
				using (var da = new DataAccess(context))
				{
					// New time transaction
					if (saveTransactionRequest.Transaction.TransactionType == TransactionType.Time && saveTransactionRequest.Transaction.TransactionNumber == 0 && !saveTransactionRequest.UseDefaultValues)
					{
						// New time transaction with full values. @TransactionNumber, @Error and
						// @ErrorMessage are added with no input value and are read back after
						// execution, so they carry what the SQL command assigns.
						using (var command = da.CreateSqlCommand(TimeExpense.Sql.SaveTimeTransaction))
						{
							// Billing description and note text get their line endings replaced
							// before truncation, so the 500 and 32000 caps apply to the replaced
							// text. Null user-defined dates are sent as DateTimeExtensions.Empty.
							// The string sizes passed here (6, 15, 20, 60, 255) set the parameter
							// lengths; only the -1 fields rely on Truncate for their limit.
							command
								.AddString("@BillingDescription", -1, saveTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings(LineEnding.Cr).Truncate(500))
								.AddDecimal("@BillingQuantity", saveTransactionRequest.Transaction.BillingQuantity)
								.AddDecimal("@BillingUnitAmount", saveTransactionRequest.Transaction.BillingUnitAmount)
								.AddDecimal("@CostQuantity", saveTransactionRequest.Transaction.CostQuantity)
								.AddDecimal("@CostUnitAmount", saveTransactionRequest.Transaction.CostUnitAmount)
								.AddString("@PayCodeID", 6, saveTransactionRequest.Transaction.PayCodeId)
								.AddDecimal("@PayrollQuantity", saveTransactionRequest.Transaction.PayrollQuantity)
								.AddShort("@SubCostCategory", (short)saveTransactionRequest.Transaction.SubCostCategory)
								.AddDateTime("@SubmittedDateTime", saveTransactionRequest.Transaction.SubmittedDateTime)
								.AddInt("@TaskNumber", saveTransactionRequest.Transaction.TaskNumber)
								.AddDateTime("@TransactionDate", saveTransactionRequest.Transaction.TransactionDate)
								.AddString("@TransactionDescription", 60, saveTransactionRequest.Transaction.TransactionDescription)
								.AddInt("@TransactionNumber")
								.AddDecimal("@UserDefinedCurrency1", saveTransactionRequest.Transaction.UserDefinedCurrency1)
								.AddDecimal("@UserDefinedCurrency2", saveTransactionRequest.Transaction.UserDefinedCurrency2)
								.AddDateTime("@UserDefinedDate1", saveTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty)
								.AddDateTime("@UserDefinedDate2", saveTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty)
								.AddString("@UserDefinedString1", 20, saveTransactionRequest.Transaction.UserDefinedString1)
								.AddString("@UserDefinedString2", 20, saveTransactionRequest.Transaction.UserDefinedString2)
								.AddString("@UserID", 15, context.UserId)
								.AddShort("@NoteOperation", (short)saveTransactionRequest.Transaction.RecordNote.NoteOperation)
								.AddString("@NoteText", -1, saveTransactionRequest.Transaction.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32000))
								.AddBoolean("@Error")
								.AddString("@ErrorMessage", 255);

							// The command must run before the output parameters are read; reading
							// them earlier would return the unset values.
							command.ExecuteNonQuery();

							var error = command.GetBoolean("@Error");
							var errorMessage = command.GetString("@ErrorMessage");
							var transactionNumber = command.GetInt("@TransactionNumber");

							// Success needs both no error and a positive number; a null number
							// counts as 0. For example, Error=false with TransactionNumber null
							// gives 0, which fails the test and falls through to the "returned
							// invalid TransactionNumber" message with an empty number.
							if (error == false && (transactionNumber ?? 0) > 0)
							{
								return new SaveTransactionResponse(transactionNumber.Value);
							}

							// When the SQL reported an error, its own message is used, or a fixed
							// fallback if that message is null. When it reported none, the
							// invalid-number text is used. The same text is logged with the login
							// user id and then returned.
							Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), error == false
								? $"Error saving new time transaction, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error saving new time transaction", context.LoginUserId);

							return new SaveTransactionResponse(error == false
								? $"Error saving new time transaction, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error saving new time transaction");
						}
					}

					// Existing time transaction
					if (saveTransactionRequest.Transaction.TransactionType == TransactionType.Time && saveTransactionRequest.Transaction.TransactionNumber != 0 && !saveTransactionRequest.UseDefaultValues)
					{
						// Existing time transaction with full values. The request's nonzero
						// TransactionNumber is passed in. Unlike the insert, this command takes
						// reason code, reason note (capped at 264 after line-ending replacement)
						// and RespondToMessageNumber, but no SubmittedDateTime or UserID.
						using (var command = da.CreateSqlCommand(TimeExpense.Sql.UpdateTimeTransaction))
						{
							command
								.AddString("@BillingDescription", -1, saveTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings(LineEnding.Cr).Truncate(500))
								.AddDecimal("@BillingQuantity", saveTransactionRequest.Transaction.BillingQuantity)
								.AddDecimal("@BillingUnitAmount", saveTransactionRequest.Transaction.BillingUnitAmount)
								.AddDecimal("@CostQuantity", saveTransactionRequest.Transaction.CostQuantity)
								.AddDecimal("@CostUnitAmount", saveTransactionRequest.Transaction.CostUnitAmount)
								.AddString("@PayCodeID", 6, saveTransactionRequest.Transaction.PayCodeId)
								.AddDecimal("@PayrollQuantity", saveTransactionRequest.Transaction.PayrollQuantity)
								.AddString("@ReasonCodeID", 20, saveTransactionRequest.Transaction.ReasonCodeId)
								.AddString("@ReasonNote", 264, saveTransactionRequest.Transaction.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264))
								.AddInt("@RespondToMessageNumber", saveTransactionRequest.Transaction.RespondToMessageNumber)
								.AddShort("@SubCostCategory", (short)saveTransactionRequest.Transaction.SubCostCategory)
								.AddInt("@TaskNumber", saveTransactionRequest.Transaction.TaskNumber)
								.AddDateTime("@TransactionDate", saveTransactionRequest.Transaction.TransactionDate)
								.AddString("@TransactionDescription", 60, saveTransactionRequest.Transaction.TransactionDescription)
								.AddInt("@TransactionNumber", saveTransactionRequest.Transaction.TransactionNumber)
								.AddDecimal("@UserDefinedCurrency1", saveTransactionRequest.Transaction.UserDefinedCurrency1)
								.AddDecimal("@UserDefinedCurrency2", saveTransactionRequest.Transaction.UserDefinedCurrency2)
								.AddDateTime("@UserDefinedDate1", saveTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty)
								.AddDateTime("@UserDefinedDate2", saveTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty)
								.AddString("@UserDefinedString1", 20, saveTransactionRequest.Transaction.UserDefinedString1)
								.AddString("@UserDefinedString2", 20, saveTransactionRequest.Transaction.UserDefinedString2)
								.AddShort("@NoteOperation", (short)saveTransactionRequest.Transaction.RecordNote.NoteOperation)
								.AddString("@NoteText", -1, saveTransactionRequest.Transaction.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32000))
								.AddBoolean("@Error")
								.AddString("@ErrorMessage", 255);

							command.ExecuteNonQuery();

							var error = command.GetBoolean("@Error");
							var errorMessage = command.GetString("@ErrorMessage");
							var transactionNumber = command.GetInt("@TransactionNumber");

							// Same success test as the insert: no error and a positive returned
							// number, with null treated as 0.
							if (error == false && (transactionNumber ?? 0) > 0)
							{
								// Attachments are changed only after the update succeeded, so a
								// failure here returns the attachment message even though the
								// transaction update has already been executed. A null
								// ChangedAttachments makes the comparison false, so the attachment
								// step is skipped.
								if (saveTransactionRequest.ChangedAttachments?.Count > 0)
								{
									// The request's own TransactionNumber, not the returned one,
									// identifies the record whose attachments change.
									// DeleteAllAttachments is false, so only the listed changes
									// are applied.
									var changeAttachmentsRequest = new ChangeAttachmentsRequest
									{
										ChangedAttachments = saveTransactionRequest.ChangedAttachments,
										Context = context,
										DeleteAllAttachments = false,
										TransactionNumber = saveTransactionRequest.Transaction.TransactionNumber
									};

									var response = ChangeAttachments(changeAttachmentsRequest);

									if (response.Success == false)
									{
										return new SaveTransactionResponse(response.Message);
									}
								}

								return new SaveTransactionResponse(transactionNumber.Value);
							}
						
							// Error text is chosen as in the insert branch: the SQL message or its
							// fallback when Error is true, otherwise the invalid-number text.
							Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), error == false
								? $"Error updating existing time transaction, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error updating existing time transaction", context.LoginUserId);

							return new SaveTransactionResponse(error == false
								? $"Error updating existing time transaction, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error updating existing time transaction");
						}
					}

					// New time transaction
					if (saveTransactionRequest.Transaction.TransactionType == TransactionType.Time && saveTransactionRequest.Transaction.TransactionNumber == 0 && saveTransactionRequest.UseDefaultValues)
					{
						// New time transaction using defaults. Only cost quantity, submitted and
						// transaction dates, task number and user id are sent, so every other
						// field is left to the SQL command.
						using (var command = da.CreateSqlCommand(TimeExpense.Sql.SaveTimeTransactionUsingDefaults))
						{
							command
								.AddDecimal("@CostQuantity", saveTransactionRequest.Transaction.CostQuantity)
								.AddDateTime("@SubmittedDateTime", saveTransactionRequest.Transaction.SubmittedDateTime)
								.AddInt("@TaskNumber", saveTransactionRequest.Transaction.TaskNumber)
								.AddDateTime("@TransactionDate", saveTransactionRequest.Transaction.TransactionDate)
								.AddInt("@TransactionNumber")
								.AddString("@UserID", 15, context.UserId)
								.AddBoolean("@Error")
								.AddString("@ErrorMessage", 255);

							command.ExecuteNonQuery();

							var error = command.GetBoolean("@Error");
							var errorMessage = command.GetString("@ErrorMessage");
							var transactionNumber = command.GetInt("@TransactionNumber");

							// With the same test, a positive returned number is the only success
							// path, and this branch does no attachment work.
							if (error == false && (transactionNumber ?? 0) > 0)
							{
								return new SaveTransactionResponse(transactionNumber.Value);
							}

							Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), error == false
								? $"Error saving new time transaction using defaults, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error saving new time transaction using defaults", context.LoginUserId);

							return new SaveTransactionResponse(error == false
								? $"Error saving new time transaction using defaults, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error saving new time transaction using defaults");
						}
					}

					// Existing time transaction
					if (saveTransactionRequest.Transaction.TransactionType == TransactionType.Time && saveTransactionRequest.Transaction.TransactionNumber != 0 && saveTransactionRequest.UseDefaultValues)
					{
						// Existing time transaction using defaults. Only cost quantity, the reason
						// fields and the existing number are sent. No attachment handling follows,
						// even if ChangedAttachments is populated.
						using (var command = da.CreateSqlCommand(TimeExpense.Sql.UpdateTimeTransactionUsingDefaults))
						{
							command
								.AddDecimal("@CostQuantity", saveTransactionRequest.Transaction.CostQuantity)
								.AddString("@ReasonCodeID", 20, saveTransactionRequest.Transaction.ReasonCodeId)
								.AddString("@ReasonNote", 264, saveTransactionRequest.Transaction.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264))
								.AddInt("@TransactionNumber", saveTransactionRequest.Transaction.TransactionNumber)
								.AddBoolean("@Error")
								.AddString("@ErrorMessage", 255);

							command.ExecuteNonQuery();

							var error = command.GetBoolean("@Error");
							var errorMessage = command.GetString("@ErrorMessage");
							var transactionNumber = command.GetInt("@TransactionNumber");

							// A positive returned number with no error is the only success path;
							// everything else falls through to the warning below.
							if (error == false && (transactionNumber ?? 0) > 0)
							{
								return new SaveTransactionResponse(transactionNumber.Value);
							}
						
							Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), error == false
								? $"Error updating existing time transaction using defaults, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error updating existing time transaction using defaults", context.LoginUserId);

							return new SaveTransactionResponse(error == false
								? $"Error updating existing time transaction using defaults, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error updating existing time transaction using defaults");
						}
					}

					// New expense transaction
					if (saveTransactionRequest.Transaction.TransactionType == TransactionType.Expense && saveTransactionRequest.Transaction.TransactionNumber == 0)
					{
						// New expense transaction. UseDefaultValues is not consulted for expenses.
						// StatementTransaction is optional: when it is null, its four fields (last
						// 4, institution, name on card, id hash) are sent as empty strings.
						// AllowableVarianceMinimum comes from application settings, not from the
						// request.
						using (var command = da.CreateSqlCommand(TimeExpense.Sql.SaveExpenseTransaction))
						{
							// ExchangeDateTime is split into separate date and time parameters
							// through GetDate and GetTime. @LinkedTransactionNumber is added with
							// no value and read back after execution.
							command
								.AddString("@AccountIDLast4", 4, saveTransactionRequest.Transaction.StatementTransaction?.Last4 ?? string.Empty)
								.AddDecimal("@AllowableVarianceMinimum", DataAccess.AppSettings.AllowableVarianceMinimum)
								.AddString("@BillingDescription", -1, saveTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings(LineEnding.Cr).Truncate(500))
								.AddDecimal("@BillingExtendedAmount", saveTransactionRequest.Transaction.BillingExtendedAmount)
								.AddDecimal("@BillingQuantity", saveTransactionRequest.Transaction.BillingQuantity)
								.AddDecimal("@BillingUnitAmount", saveTransactionRequest.Transaction.BillingUnitAmount)
								.AddDecimal("@CostExtendedAmount", saveTransactionRequest.Transaction.CostExtendedAmount)
								.AddDecimal("@CostQuantity", saveTransactionRequest.Transaction.CostQuantity)
								.AddDecimal("@CostUnitAmount", saveTransactionRequest.Transaction.CostUnitAmount)
								.AddString("@CreditCardName", 15, saveTransactionRequest.Transaction.CreditCardName)
								.AddString("@CurrencyID", 15, saveTransactionRequest.Transaction.CurrencyId)
								.AddDateTime("@ExchangeDate", saveTransactionRequest.Transaction.ExchangeDateTime.GetDate())
								.AddDecimal7("@ExchangeRate", saveTransactionRequest.Transaction.ExchangeRate)
								.AddString("@ExchangeTableID", 15, saveTransactionRequest.Transaction.ExchangeTableId)
								.AddDateTime("@ExchangeTime", saveTransactionRequest.Transaction.ExchangeDateTime.GetTime())
								.AddString("@FinancialInstitution", 80, saveTransactionRequest.Transaction.StatementTransaction?.FinancialInstitution ?? string.Empty)
								.AddInt("@LinkedTransactionNumber")
								.AddString("@NameOnCard", 40, saveTransactionRequest.Transaction.StatementTransaction?.NameOnCard ?? string.Empty)
								.AddDecimal("@NontaxableAmount", saveTransactionRequest.Transaction.NontaxableAmount)
								.AddDecimal("@OriginatingBillingExtendedAmount", saveTransactionRequest.Transaction.OriginatingBillingExtendedAmount)
								.AddDecimal("@OriginatingBillingUnitAmount", saveTransactionRequest.Transaction.OriginatingBillingUnitAmount)
								.AddDecimal("@OriginatingCostExtendedAmount", saveTransactionRequest.Transaction.OriginatingCostExtendedAmount)
								.AddDecimal("@OriginatingCostUnitAmount", saveTransactionRequest.Transaction.OriginatingCostUnitAmount)
								.AddString("@PayCodeID", 6, saveTransactionRequest.Transaction.PayCodeId)
								.AddString("@PurchaseTaxID", 20, saveTransactionRequest.Transaction.PurchaseTaxId)
								.AddShort("@SubCostCategory", (short)saveTransactionRequest.Transaction.SubCostCategory)
								.AddDateTime("@SubmittedDateTime", saveTransactionRequest.Transaction.SubmittedDateTime)
								.AddInt("@TaskNumber", saveTransactionRequest.Transaction.TaskNumber)
								.AddDateTime("@TransactionDate", saveTransactionRequest.Transaction.TransactionDate)
								.AddString("@TransactionDescription", 60, saveTransactionRequest.Transaction.TransactionDescription)
								.AddString("@TransactionIDHash", 64, saveTransactionRequest.Transaction.StatementTransaction?.TransactionIdHash ?? string.Empty)
								.AddInt("@TransactionNumber")
								.AddDecimal("@UserDefinedCurrency1", saveTransactionRequest.Transaction.UserDefinedCurrency1)
								.AddDecimal("@UserDefinedCurrency2", saveTransactionRequest.Transaction.UserDefinedCurrency2)
								.AddDateTime("@UserDefinedDate1", saveTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty)
								.AddDateTime("@UserDefinedDate2", saveTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty)
								.AddString("@UserDefinedString1", 20, saveTransactionRequest.Transaction.UserDefinedString1)
								.AddString("@UserDefinedString2", 20, saveTransactionRequest.Transaction.UserDefinedString2)
								.AddString("@UserID", 15, context.UserId)
								.AddString("@VendorInvoiceNumber", 20, saveTransactionRequest.Transaction.VendorInvoiceNumber)
								.AddShort("@NoteOperation", (short)saveTransactionRequest.Transaction.RecordNote.NoteOperation)
								.AddString("@NoteText", -1, saveTransactionRequest.Transaction.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32000))
								.AddBoolean("@Error")
								.AddString("@ErrorMessage", 255);

							command.ExecuteNonQuery();

							var error = command.GetBoolean("@Error");
							var errorMessage = command.GetString("@ErrorMessage");
							var transactionNumber = command.GetInt("@TransactionNumber");
							// Expense commands can return a second, linked transaction number
							// alongside the main one.
							var linkedTransactionNumber = command.GetInt("@LinkedTransactionNumber");

							// The statement lookup runs whenever the SQL reported no error, even
							// if the returned number later proves invalid. Its result only sets a
							// flag; a failed lookup leaves the flag false and does not fail the
							// save.
							if (error == false)
							{
								var hasStatementTransactions = false;

								if (saveTransactionRequest.Transaction.StatementTransaction != null)
								{
									// The lookup is built from saveTransactionRequest.Context
									// rather than the resolved context object.
									// HasStatementTransactions is true only when the request
									// carried a statement transaction and the lookup succeeded
									// with at least one row.
									var webResponse = TimeExpense_GetStatementTransactions(new Request { Context = saveTransactionRequest.Context });

									if (webResponse.Success && webResponse.StatementTransactions.Count > 0)
									{
										hasStatementTransactions = true;
									}
								}

								// Both numbers positive gives a two-number response. For example,
								// 120 and 121 return both, while 120 with a null or 0 linked
								// number falls to the single-number response below.
								if ((transactionNumber ?? 0) > 0 && (linkedTransactionNumber ?? 0) > 0)
								{
									return new SaveTransactionResponse(transactionNumber.Value, linkedTransactionNumber.Value) { HasStatementTransactions = hasStatementTransactions };
								}

								if ((transactionNumber ?? 0) > 0)
								{
									return new SaveTransactionResponse(transactionNumber.Value) { HasStatementTransactions = hasStatementTransactions };
								}
							}
						
							// Reached either when Error is true, or when it is false but the
							// returned transaction number is null or not positive.
							Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), error == false
								? $"Error saving new expense transaction, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error saving new expense transaction", context.LoginUserId);

							return new SaveTransactionResponse(error == false
								? $"Error saving new expense transaction, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error saving new expense transaction");
						}
					}

					// Existing expense transaction
					if (saveTransactionRequest.Transaction.TransactionType == TransactionType.Expense && saveTransactionRequest.Transaction.TransactionNumber != 0)
					{
						// Existing expense transaction. Unlike the insert, this sends no
						// statement-transaction fields, no UserID and no SubmittedDateTime. It
						// adds the reason code, reason note and RespondToMessageNumber.
						using (var command = da.CreateSqlCommand(TimeExpense.Sql.UpdateExpenseTransaction))
						{
							command
								.AddDecimal("@AllowableVarianceMinimum", DataAccess.AppSettings.AllowableVarianceMinimum)
								.AddString("@BillingDescription", -1, saveTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings(LineEnding.Cr).Truncate(500))
								.AddDecimal("@BillingExtendedAmount", saveTransactionRequest.Transaction.BillingExtendedAmount)
								.AddDecimal("@BillingQuantity", saveTransactionRequest.Transaction.BillingQuantity)
								.AddDecimal("@BillingUnitAmount", saveTransactionRequest.Transaction.BillingUnitAmount)
								.AddDecimal("@CostExtendedAmount", saveTransactionRequest.Transaction.CostExtendedAmount)
								.AddDecimal("@CostQuantity", saveTransactionRequest.Transaction.CostQuantity)
								.AddDecimal("@CostUnitAmount", saveTransactionRequest.Transaction.CostUnitAmount)
								.AddString("@CreditCardName", 15, saveTransactionRequest.Transaction.CreditCardName)
								.AddString("@CurrencyID", 15, saveTransactionRequest.Transaction.CurrencyId)
								.AddDateTime("@ExchangeDate", saveTransactionRequest.Transaction.ExchangeDateTime.GetDate())
								.AddDecimal7("@ExchangeRate", saveTransactionRequest.Transaction.ExchangeRate)
								.AddString("@ExchangeTableID", 15, saveTransactionRequest.Transaction.ExchangeTableId)
								.AddDateTime("@ExchangeTime", saveTransactionRequest.Transaction.ExchangeDateTime.GetTime())
								.AddInt("@LinkedTransactionNumber")
								.AddDecimal("@NontaxableAmount", saveTransactionRequest.Transaction.NontaxableAmount)
								.AddDecimal("@OriginatingBillingExtendedAmount", saveTransactionRequest.Transaction.OriginatingBillingExtendedAmount)
								.AddDecimal("@OriginatingBillingUnitAmount", saveTransactionRequest.Transaction.OriginatingBillingUnitAmount)
								.AddDecimal("@OriginatingCostExtendedAmount", saveTransactionRequest.Transaction.OriginatingCostExtendedAmount)
								.AddDecimal("@OriginatingCostUnitAmount", saveTransactionRequest.Transaction.OriginatingCostUnitAmount)
								.AddString("@PayCodeID", 6, saveTransactionRequest.Transaction.PayCodeId)
								.AddString("@PurchaseTaxID", 20, saveTransactionRequest.Transaction.PurchaseTaxId)
								.AddString("@ReasonCodeID", 20, saveTransactionRequest.Transaction.ReasonCodeId)
								.AddString("@ReasonNote", 264, saveTransactionRequest.Transaction.ReasonNote.ReplaceLineEndings(LineEnding.Cr).Truncate(264))
								.AddInt("@RespondToMessageNumber", saveTransactionRequest.Transaction.RespondToMessageNumber)
								.AddShort("@SubCostCategory", (short)saveTransactionRequest.Transaction.SubCostCategory)
								.AddInt("@TaskNumber", saveTransactionRequest.Transaction.TaskNumber)
								.AddDateTime("@TransactionDate", saveTransactionRequest.Transaction.TransactionDate)
								.AddString("@TransactionDescription", 60, saveTransactionRequest.Transaction.TransactionDescription)
								.AddInt("@TransactionNumber", saveTransactionRequest.Transaction.TransactionNumber)
								.AddDecimal("@UserDefinedCurrency1", saveTransactionRequest.Transaction.UserDefinedCurrency1)
								.AddDecimal("@UserDefinedCurrency2", saveTransactionRequest.Transaction.UserDefinedCurrency2)
								.AddDateTime("@UserDefinedDate1", saveTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty)
								.AddDateTime("@UserDefinedDate2", saveTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty)
								.AddString("@UserDefinedString1", 20, saveTransactionRequest.Transaction.UserDefinedString1)
								.AddString("@UserDefinedString2", 20, saveTransactionRequest.Transaction.UserDefinedString2)
								.AddString("@VendorInvoiceNumber", 20, saveTransactionRequest.Transaction.VendorInvoiceNumber)
								.AddShort("@NoteOperation", (short)saveTransactionRequest.Transaction.RecordNote.NoteOperation)
								.AddString("@NoteText", -1, saveTransactionRequest.Transaction.RecordNote.NoteText.ReplaceLineEndings(LineEnding.Cr).Truncate(32000))
								.AddBoolean("@Error")
								.AddString("@ErrorMessage", 255);

							command.ExecuteNonQuery();

							var error = command.GetBoolean("@Error");
							var errorMessage = command.GetString("@ErrorMessage");
							var transactionNumber = command.GetInt("@TransactionNumber");
							var linkedTransactionNumber = command.GetInt("@LinkedTransactionNumber");

							// As with the time update, attachments are processed only after the
							// update succeeded. The existing TransactionNumber from the request
							// identifies the record, and a failed attachment change returns its
							// own message.
							if (error == false && (transactionNumber ?? 0) > 0)
							{
								if (saveTransactionRequest.ChangedAttachments?.Count > 0)
								{
									var changeAttachmentsRequest = new ChangeAttachmentsRequest
									{
										ChangedAttachments = saveTransactionRequest.ChangedAttachments,
										Context = context,
										DeleteAllAttachments = false,
										TransactionNumber = saveTransactionRequest.Transaction.TransactionNumber
									};

									var response = ChangeAttachments(changeAttachmentsRequest);

									if (response.Success == false)
									{
										return new SaveTransactionResponse(response.Message);
									}
								}

								// A positive linked number is included in the response. Unlike the
								// new-expense branch, HasStatementTransactions is never set here.
								if ((transactionNumber ?? 0) > 0 && (linkedTransactionNumber ?? 0) > 0)
								{
									return new SaveTransactionResponse(transactionNumber.Value, linkedTransactionNumber.Value);
								}

								return new SaveTransactionResponse(transactionNumber.Value);
							}

							// Error text is chosen as in the other branches: the SQL message or
							// its fallback when Error is true, otherwise the invalid-number text.
							Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), error == false
								? $"Error updating existing expense transaction, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error updating existing expense transaction", context.LoginUserId);

							return new SaveTransactionResponse(error == false
								? $"Error updating existing expense transaction, returned invalid TransactionNumber: {transactionNumber}"
								: errorMessage ?? "Unexpected error updating existing expense transaction");
						}
					}
				}

				// Every branch above returns, and together they cover both time and expense for
				// every number and flag combination. So this line is reached only when
				// TransactionType is neither Time nor Expense.
				return new SaveTransactionResponse("Unexpected condition");
			}
			catch (LoginFailedException)
			{
				// A failed database login is reported with a fixed message. context is assigned at
				// this point because the earlier catch returned.
				Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "Database connection failed", context.LoginUserId);
				return new SaveTransactionResponse("Database connection failed");
			}
			catch (SqlException e)
			{
				Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "SqlException", e, context.LoginUserId);
				// The SQL error number is mapped to a user-facing message through
				// SqlErrors.GetMessage, while the full exception goes to the log.
				return new SaveTransactionResponse(SqlErrors.GetMessage(e.Number));
			}
			catch (Exception e)
			{
				// Any other exception is logged with its details, and the caller receives only a
				// generic message.
				Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "Exception", e, context.LoginUserId);
				return new SaveTransactionResponse("Unexpected Exception");
			}
			finally
			{
				// Runs on every exit from the database block, including the returns inside the
				// branches and the catch blocks.
				Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "End");
			}
		}
	}
	#endregion
}
