/*
 * Writes time and expense data through database commands. Each method opens its own DataAccess,
 * binds request fields as typed parameters with fixed sizes, runs the command once and reads any
 * output parameters. Insert paths for time and expense transactions read @Error, @ErrorMessage and
 * the new @TransactionNumber; they log a warning and throw when the database reports an error or a
 * non-positive number, and otherwise return that number. Update paths throw only when @Error is
 * set. Billing descriptions are cut to 500 characters and notes to 32000 after line endings are
 * normalized. Time-sheet saves send their project rows as a table-valued parameter.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1.General;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using V1 = IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense
{
	partial class TimeExpenseModel
	{
		/// <summary>
		/// Sends the whole question list in one table-valued parameter. The response echoes the
		/// request's list rather than anything read back, so it shows what was sent, not what was
		/// stored.
		/// </summary>
		public async Task<V2.TimeExpense.ProjectQuestionResponse> SaveProjectQuestion ( DataAccessContext context, V2.TimeExpense.TimeAndExpenseProjectQuestions request )
		{
			V2.TimeExpense.ProjectQuestionResponse response = null;
			var mapper = WebModelsAutoMapper.MapperConfiguration.CreateMapper ();

			using ( DataAccess da = await DataAccess.CreateAsync ( context , false ) )
			using ( SqlCommand command = da.CreateSqlCommand ( Sql.SaveProjectQuestions ) )
			{
				command.AddStructuredList<V2.TimeExpense.TimeAndExpenseProjectQuestion> ( Sql.udtOmniTimeTimeAndExpenseProjectQuestions, "@TimeAndExpenseProjectQuestions", request.ProjectQuestions );
				await command.ExecuteNonQueryAsync ().ConfigureAwait ( false );
				if ( response == null )
					response = new V2.TimeExpense.ProjectQuestionResponse ();
				response.ProjectQuestions = request.ProjectQuestions;
			}

			return response ?? new V2.TimeExpense.ProjectQuestionResponse ();
		}

		/// <summary>
		/// Inserts one time transaction. Transaction and RecordNote are both dereferenced here, so
		/// the caller must supply them.
		/// </summary>
		public async Task<SaveTimeTransactionResponse> SaveTimeTransactionAsync ( DataAccessContext context, V2.TimeExpense.SaveTimeTransactionRequest saveTimeTransactionRequest )
		{
			using ( var da = await DataAccess.CreateAsync ( context, false ).ConfigureAwait ( false ) )
			using ( var command = da.CreateSqlCommand ( Sql.SaveTimeTransaction ) )
			{
				// Declared with size -1 (max) but cut to 500 characters after line endings are
				// normalized, so the limit applies to the normalized text.
				command.AddString ( "@BillingDescription", -1, saveTimeTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings ().Truncate ( 500 ) );
				command.AddDecimal ( "@BillingQuantity", saveTimeTransactionRequest.Transaction.BillingQuantity );
				command.AddDecimal ( "@BillingUnitAmount", saveTimeTransactionRequest.Transaction.BillingUnitAmount );
				command.AddDecimal ( "@CostQuantity", saveTimeTransactionRequest.Transaction.CostQuantity );
				command.AddDecimal ( "@CostUnitAmount", saveTimeTransactionRequest.Transaction.CostUnitAmount );
				command.AddString ( "@PayCodeID", 6, saveTimeTransactionRequest.Transaction.PayCodeId );
				command.AddDecimal ( "@PayrollQuantity", saveTimeTransactionRequest.Transaction.PayrollQuantity );
				command.AddShort ( "@SubCostCategory", ( short ) saveTimeTransactionRequest.Transaction.SubCostCategory );
				command.AddDateTime ( "@SubmittedDateTime", saveTimeTransactionRequest.Transaction.SubmittedDateTime );
				command.AddInt ( "@TaskNumber", saveTimeTransactionRequest.Transaction.TaskNumber );
				command.AddDateTime ( "@TransactionDate", saveTimeTransactionRequest.Transaction.TransactionDate );
				command.AddString ( "@TransactionDescription", 60, saveTimeTransactionRequest.Transaction.TransactionDescription );
				// Bound without a value and read back after execution as the number assigned to
				// the new row.
				command.AddInt ( "@TransactionNumber" );
				command.AddDecimal ( "@UserDefinedCurrency1", saveTimeTransactionRequest.Transaction.UserDefinedCurrency1 );
				command.AddDecimal ( "@UserDefinedCurrency2", saveTimeTransactionRequest.Transaction.UserDefinedCurrency2 );
				// A missing user-defined date is sent as DateTimeExtensions.Empty, not as a
				// database null, so the command always receives a date.
				command.AddDateTime ( "@UserDefinedDate1", saveTimeTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty );
				command.AddDateTime ( "@UserDefinedDate2", saveTimeTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty );
				command.AddString ( "@UserDefinedString1", 20, saveTimeTransactionRequest.Transaction.UserDefinedString1 );
				command.AddString ( "@UserDefinedString2", 20, saveTimeTransactionRequest.Transaction.UserDefinedString2 );
				// The user is taken from the request context as a string of up to 15 characters,
				// not from the request body.
				command.AddString ( "@UserID", 15, context.UserId );
				command.AddShort ( "@NoteOperation", ( short ) saveTimeTransactionRequest.RecordNote.NoteOperation );
				command.AddString ( "@NoteText", -1, saveTimeTransactionRequest.RecordNote.NoteText.ReplaceLineEndings ().Truncate ( 32000 ) );
				// These two parameters are bound without a value and read back after execution to
				// detect a database-side failure.
				command.AddBoolean ( "@Error" );
				command.AddString ( "@ErrorMessage", 255 );

				await command.ExecuteNonQueryAsync ().ConfigureAwait ( false );

				Boolean error = command.GetBoolean ( "@Error" );
				var errorMessage = command.GetString ( "@ErrorMessage" );
				var transactionNumber = command.GetInt ( "@TransactionNumber" );

				// There are three outcomes. With no error and a positive number the call succeeds.
				// With no error and a number of 0 or less, it warns and throws "returned invalid
				// TransactionNumber: 0". When @Error is set, it throws with the database message,
				// or with a fixed text when that message is null.
				if ( !error && transactionNumber > 0 ) // Success
				{
					return new SaveTimeTransactionResponse
					{
						TransactionNumber = transactionNumber
					};
				}
				else if ( !error && transactionNumber <= 0 ) // Failure. Invalid transaction number.
				{
					// The warning is logged against the login user, and the same text becomes the
					// exception message.
					await Log.WarnAsync ( $"Error saving new time transaction, returned invalid TransactionNumber: {transactionNumber}", context.LoginUserId ).ConfigureAwait ( false );
					throw new Exception ( $"Error saving new time transaction, returned invalid TransactionNumber: {transactionNumber}" );
				}
				else
				{
					await Log.WarnAsync ( errorMessage ?? "Unexpected error saving new time transaction", context.LoginUserId ).ConfigureAwait ( false );
					throw new Exception ( errorMessage ?? "Unexpected error saving new time transaction" );
				}
			}
		}

		/// <summary>
		/// First loads the existing transaction by number. If none is found, it returns an empty
		/// response without touching the database, so updating a missing record does nothing.
		/// Unlike the insert, this binds no submitted or transaction date.
		/// </summary>
		public async Task<V2.TimeExpense.UpdateTimeTransactionResponse> UpdateTimeTransactionAsync ( DataAccessContext context, V2.TimeExpense.UpdateTimeTransactionRequest updateTimeTransactionRequest )
		{
			var response = new DataContracts.V2.TimeExpense.UpdateTimeTransactionResponse ();
			var existingRecord = await GetSimpleTimeTransactionAsync ( context, updateTimeTransactionRequest.Transaction.TransactionNumber );
			if ( existingRecord == null )
				return response;

			using ( var da = await DataAccess.CreateAsync ( context, false ).ConfigureAwait ( false ) )
			using ( var command = da.CreateSqlCommand ( Sql.UpdateTransaction ) )
			{
				command.AddInt ( "@TransactionNumber", updateTimeTransactionRequest.Transaction.TransactionNumber );
				command.AddString ( "@BillingDescription", -1, updateTimeTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings ().Truncate ( 500 ) );
				command.AddDecimal ( "@BillingQuantity", updateTimeTransactionRequest.Transaction.BillingQuantity );
				command.AddDecimal ( "@BillingUnitAmount", updateTimeTransactionRequest.Transaction.BillingUnitAmount);
				command.AddDecimal ( "@CostQuantity", updateTimeTransactionRequest.Transaction.CostQuantity );
				command.AddDecimal ( "@CostUnitAmount", updateTimeTransactionRequest.Transaction.CostUnitAmount );
				command.AddString ( "@PayCodeID", 6, updateTimeTransactionRequest.Transaction.PayCodeId );
				command.AddDecimal ( "@PayrollQuantity", updateTimeTransactionRequest.Transaction.PayrollQuantity );
				command.AddShort ( "@SubCostCategory", ( short ) updateTimeTransactionRequest.Transaction.SubCostCategory );
				command.AddInt ( "@TaskNumber", updateTimeTransactionRequest.Transaction.TaskNumber );
				command.AddString ( "@TransactionDescription", 60, updateTimeTransactionRequest.Transaction.TransactionDescription);
				command.AddDecimal ( "@UserDefinedCurrency1", updateTimeTransactionRequest.Transaction.UserDefinedCurrency1 );
				command.AddDecimal ( "@UserDefinedCurrency2", updateTimeTransactionRequest.Transaction.UserDefinedCurrency2 );
				command.AddDateTime ( "@UserDefinedDate1", updateTimeTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty );
				command.AddDateTime ( "@UserDefinedDate2", updateTimeTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty );
				command.AddString ( "@UserDefinedString1", 20, updateTimeTransactionRequest.Transaction.UserDefinedString1 );
				command.AddString ( "@UserDefinedString2", 20, updateTimeTransactionRequest.Transaction.UserDefinedString2 );
				command.AddString ( "@UserId", 15, context.UserId );
				command.AddShort ( "@NoteOperation", ( short ) updateTimeTransactionRequest.RecordNote.NoteOperation );
				command.AddString ( "@NoteText", -1, updateTimeTransactionRequest.RecordNote.NoteText.ReplaceLineEndings ().Truncate ( 32000 ) );
				command.AddBoolean ( "@Error" );
				command.AddString ( "@ErrorMessage", 255 );

				await command.ExecuteNonQueryAsync ().ConfigureAwait ( false );

				var error = command.GetBoolean ( "@Error" );
				var errorMessage = command.GetString ( "@ErrorMessage" );

				// The warning here carries no login user. The exception text always names the
				// transaction number and appends the database message, which may be empty.
				if ( error )
				{
					await Log.WarnAsync ( errorMessage ?? "Unexpected error updating time transaction" ).ConfigureAwait ( false );
					throw new Exception ( $"Error updating time transaction {updateTimeTransactionRequest.Transaction.TransactionNumber}. {errorMessage}" );
				}
				return response;
			}
		}



		/// <summary>
		/// Sends the week and all project rows in one command. The payPeriod argument is not bound,
		/// and the returned response always has an empty project list, so the controller's copy
		/// step finds no projects.
		/// </summary>
		public async Task<SaveTimeSheetResponse> SaveTimeSheetAsync ( DataAccessContext context, V2.TimeExpense.SaveTimeSheetRequest saveTimeSheetRequest, Boolean payPeriod )
		{
			SaveTimeSheetResponse response = new SaveTimeSheetResponse () { SaveTimeSheetProjects = new System.Collections.Generic.List<V2.TimeExpense.SaveTimeSheetProject> () };
			using ( var da = await DataAccess.CreateAsync ( context, false ) )
			{
				using ( var command = da.CreateSqlCommand ( Sql.SaveTimesheetAndExpenseRecords ) )
				{
					command.AddInt ( "@UserID", saveTimeSheetRequest.UserId );
					command.AddInt ( "@EmployeeID", saveTimeSheetRequest.EmployeeId );
					command.AddDateTime ( "@WeekDate", saveTimeSheetRequest.TimeSheetWeek.WeekDate );
					// The week date is bound as both the week and the reference date.
					command.AddDateTime ( "@ReferenceDate", saveTimeSheetRequest.TimeSheetWeek.WeekDate );

					command.AddStructuredList ( Sql.udtOmniTimeProcTimeSheetProject, "@tableTimeSheetProject", saveTimeSheetRequest.SaveTimeSheetProjects);

					// Bound without a value; it is not read after execution.
					command.AddInt ( "@TransactionNumber" );

					await command.ExecuteNonQueryAsync ().ConfigureAwait ( false );
				}
			}
			return response;
		}

		public async Task<Int32> SaveTimeSheetWeekAsync ( DataAccessContext context, Int32 employeeId, Int32 userId, DateTime weekDate, Decimal payrollQuantity, Boolean payPeriod )
		{
			using ( var da = await DataAccess.CreateAsync ( context, false ) )
			{
				using ( var command = da.CreateSqlCommand ( Sql.SaveTimeSheetWeek ) )
				{
					command.AddInt ( "@EmployeeID", employeeId );
					command.AddInt ( "@UserID", userId );
					command.AddDecimal ( "@PayrollQuantity", payrollQuantity );
					command.AddDateTime ( "@WeekDate", weekDate );
					command.AddBoolean ( "@PayPeriod", payPeriod);
					command.AddInt ( "@WeekID" );

					await command.ExecuteNonQueryAsync ().ConfigureAwait ( false );

					var weekId = command.GetInt ( "@WeekID" );
					return weekId;
				}
			}
		}

		/// <summary>
		/// Updates an expense transaction without first checking that it exists. Unlike the time
		/// update, it also binds the submitted and transaction dates.
		/// </summary>
		public async Task<V2.TimeExpense.UpdateExpenseTransactionResponse> UpdateExpenseTransactionAsync ( DataAccessContext context, V2.TimeExpense.UpdateExpenseTransactionRequest updateExpenseTransactionRequest )
			{
			using ( var da = await DataAccess.CreateAsync ( context, false ).ConfigureAwait ( false ) )
			using ( var command = da.CreateSqlCommand ( Sql.UpdateTransaction ) )
			{
				command.AddInt ( "@TransactionNumber", updateExpenseTransactionRequest.Transaction.TransactionNumber );
				command.AddString ( "@BillingDescription", -1, updateExpenseTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings().Truncate ( 500 ) );
				command.AddDecimal ( "@BillingQuantity", updateExpenseTransactionRequest.Transaction.BillingQuantity);
				command.AddDecimal ( "@BillingUnitAmount", updateExpenseTransactionRequest.Transaction.BillingUnitAmount );
				command.AddDecimal ( "@CostQuantity", updateExpenseTransactionRequest.Transaction.CostQuantity );
				command.AddDecimal ( "@CostUnitAmount", updateExpenseTransactionRequest.Transaction.CostUnitAmount );
				command.AddString ( "@PayCodeID", 6, updateExpenseTransactionRequest.Transaction.PayCodeId );
				command.AddDecimal ( "@PayrollQuantity", updateExpenseTransactionRequest.Transaction.PayrollQuantity );
				command.AddShort ( "@SubCostCategory", ( short ) updateExpenseTransactionRequest.Transaction.SubCostCategory );
				command.AddDateTime ( "@SubmittedDateTime", updateExpenseTransactionRequest.Transaction.SubmittedDateTime );
				command.AddInt ( "@TaskNumber", updateExpenseTransactionRequest.Transaction.TaskNumber );
				command.AddDateTime ( "@TransactionDate", updateExpenseTransactionRequest.Transaction.TransactionDate );
				command.AddString ( "@TransactionDescription", 60, updateExpenseTransactionRequest.Transaction.TransactionDescription );
				command.AddDecimal ( "@UserDefinedCurrency1", updateExpenseTransactionRequest.Transaction.UserDefinedCurrency1 );
				command.AddDecimal ( "@UserDefinedCurrency2", updateExpenseTransactionRequest.Transaction.UserDefinedCurrency2 );
				command.AddDateTime ( "@UserDefinedDate1", updateExpenseTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty );
				command.AddDateTime ( "@UserDefinedDate2", updateExpenseTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty );
				command.AddString ( "@UserDefinedString1", 20, updateExpenseTransactionRequest.Transaction.UserDefinedString1 );
				command.AddString ( "@UserDefinedString2", 20, updateExpenseTransactionRequest.Transaction.UserDefinedString2 );
				command.AddString ( "@UserID", 15, context.UserId);
				command.AddShort ( "@NoteOperation", (short)updateExpenseTransactionRequest.RecordNote.NoteOperation );
				command.AddString ( "@NoteText", -1, updateExpenseTransactionRequest.RecordNote.NoteText.ReplaceLineEndings().Truncate ( 32000 ) );
				command.AddBoolean ( "@Error" );
				command.AddString ( "@ErrorMessage", 255 );

				await command.ExecuteNonQueryAsync ().ConfigureAwait ( false );

				var error = command.GetBoolean ( "@Error" );
				var errorMessage = command.GetString ( "@ErrorMessage" );

				// On error it logs the database message, or a fixed text when that is null, then
				// throws with the transaction number.
				if ( error )
				{
					await Log.WarnAsync ( errorMessage ?? "Unexpected error updating time transaction" ).ConfigureAwait ( false );
					throw new Exception ( $"Error updating time transaction {updateExpenseTransactionRequest.Transaction.TransactionNumber}. {errorMessage}" );
				}
			}
			return new DataContracts.V2.TimeExpense.UpdateExpenseTransactionResponse ();
		}



		/// <summary>
		/// Inserts an expense transaction through the export command and binds the same field set
		/// as the time insert.
		/// </summary>
		public async Task<V2.TimeExpense.SaveExpenseTransactionResponse> SaveExpenseTransactionAsync ( DataAccessContext context, V2.TimeExpense.SaveExpenseTransactionRequest saveExpenseTransactionRequest )
		{
			using ( var da = await DataAccess.CreateAsync ( context, false ).ConfigureAwait ( false ) )
			using ( var command = da.CreateSqlCommand ( Sql.ExportTransaction ) )
			{
				command.AddString ( "@BillingDescription", -1, saveExpenseTransactionRequest.Transaction.BillingDescription.ReplaceLineEndings().Truncate ( 500 ) );
				command.AddDecimal ( "@BillingQuantity", saveExpenseTransactionRequest.Transaction.BillingQuantity );
				command.AddDecimal ( "@BillingUnitAmount", saveExpenseTransactionRequest.Transaction.BillingUnitAmount );
				command.AddDecimal ( "@CostQuantity", saveExpenseTransactionRequest.Transaction.CostQuantity );
				command.AddDecimal ( "@CostUnitAmount", saveExpenseTransactionRequest.Transaction.CostUnitAmount );
				command.AddString ( "@PayCodeID", 6, saveExpenseTransactionRequest.Transaction.PayCodeId );
				command.AddDecimal ( "@PayrollQuantity", saveExpenseTransactionRequest.Transaction.PayrollQuantity );
				command.AddShort ( "@SubCostCategory", ( short ) saveExpenseTransactionRequest.Transaction.SubCostCategory );
				command.AddDateTime ( "@SubmittedDateTime", saveExpenseTransactionRequest.Transaction.SubmittedDateTime );
				command.AddInt ( "@TaskNumber", saveExpenseTransactionRequest.Transaction.TaskNumber );
				command.AddDateTime ( "@TransactionDate", saveExpenseTransactionRequest.Transaction.TransactionDate );
				command.AddString ( "@TransactionDescription", 60, saveExpenseTransactionRequest.Transaction.TransactionDescription );
				command.AddInt ( "@TransactionNumber" );
				command.AddDecimal ( "@UserDefinedCurrency1", saveExpenseTransactionRequest.Transaction.UserDefinedCurrency1 );
				command.AddDecimal ( "@UserDefinedCurrency2", saveExpenseTransactionRequest.Transaction.UserDefinedCurrency2 );
				command.AddDateTime ( "@UserDefinedDate1", saveExpenseTransactionRequest.Transaction.UserDefinedDate1 ?? DateTimeExtensions.Empty );
				command.AddDateTime ( "@UserDefinedDate2", saveExpenseTransactionRequest.Transaction.UserDefinedDate2 ?? DateTimeExtensions.Empty );
				command.AddString ( "@UserDefinedString1", 20, saveExpenseTransactionRequest.Transaction.UserDefinedString1 );
				command.AddString ( "@UserDefinedString2", 20, saveExpenseTransactionRequest.Transaction.UserDefinedString2 );
				command.AddString ( "@UserID", 15, context.UserId );
				command.AddShort ( "@NoteOperation", (short)saveExpenseTransactionRequest.RecordNote.NoteOperation );
				command.AddString ( "@NoteText", -1, saveExpenseTransactionRequest.RecordNote.NoteText.ReplaceLineEndings().Truncate ( 32000 ) );
				command.AddBoolean ( "@Error" );
				command.AddString ( "@ErrorMessage", 255 );

				await command.ExecuteNonQueryAsync ().ConfigureAwait ( false );

				var error = command.GetBoolean ( "@Error" );
				var errorMessage = command.GetString ( "@ErrorMessage" );
				var transactionNumber = command.GetInt ( "@TransactionNumber" );

				// Error and invalid number share one branch. For example, with no error and number
				// -1, the message is "Error saving new expense transaction , returned invalid
				// TransactionNumber: -1. " plus any database text; with an error and number 12,
				// only the database text follows the fixed prefix.
				if (error || transactionNumber <= 0)
				{
					await Log.WarnAsync ( errorMessage ?? "Unexpected error exporting expense transaction").ConfigureAwait ( false );
					throw new Exception ( $"Error saving new expense transaction { (transactionNumber <= 0 ? $", returned invalid TransactionNumber: {transactionNumber}. " : "" )}{errorMessage}" );
				}

				return new DataContracts.V2.TimeExpense.SaveExpenseTransactionResponse
				{
					TransactionNumber = transactionNumber
				};
			}
		}

	}
}
