/*
 * Serves three time/expense operations. Each one checks the request, builds a data access context,
 * runs one SQL query filtered by the context's user, maps each row into a data contract, and
 * returns the rows or an error message in a response object. Statement transactions are also
 * checked against the user's projects and tasks, so rows whose project or task does not allow
 * expenses are flagged rather than removed. No exception leaves these methods: each failure
 * becomes a response carrying a message, and the "End" log is written only once the context has
 * been built.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Task = IxsaRen.ProjectCost.WebSuite.DataContracts.Task;

namespace IxsaRen.ProjectCost.WebSuite.Web {
	public partial class ProjectCostService : IProjectCostService {
		/// <summary>Time/Expense - Get Statement Transactions.</summary>
		/// <param name="getStatementTransactionsRequest">GetStatementTransactionsRequest.</param>
		/// <returns>GetStatementTransactionsResponse.</returns>
		public GetStatementTransactionsResponse TimeExpense_GetStatementTransactions(Request getStatementTransactionsRequest) {
			Log.Write(MethodBase.GetCurrentMethod(), "Start");
			// A null request is rejected before any context or database work, and the raw incoming
			// message is logged so the bad call can be traced.
			if (getStatementTransactionsRequest == null) {
				Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetStatementTransactionsRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
				return new GetStatementTransactionsResponse("GetStatementTransactionsRequest is null");
			}
			// Declared outside the try so the later catch blocks can log its LoginUserId.
			DataAccessContext dataAccessContext;
			// A context failure returns at once, and its message is passed back to the caller; the
			// "End" log in the finally below is not written on this path.
			try {
				dataAccessContext = GetDataAccessContext(getStatementTransactionsRequest);
			} catch (Exception ex) {
				Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
				return new GetStatementTransactionsResponse(string.Format("Context error: {0}", ex.Message));
			}
			try {
				// Every row is read and the connection is disposed before GetProjects and GetTasks
				// run, so the project and task checks do not share this reader.
				var statementTransactions = new Collection<StatementTransaction>();
				using (var dataAccess = new DataAccess(dataAccessContext)) {
					using (var sqlCommand = dataAccess.CreateSqlCommand(TimeExpense.Sql.GetStatementTransactions)) {
						// The user filter comes from the context, not from the request body, and
						// is sent as a string of length 15.
						sqlCommand.AddString("@UserID", 15, dataAccessContext.UserId);
						using (var reader = sqlCommand.ExecuteReader()) {
							while (reader.Read()) {
								// Exclude, IsDuplicate, ProjectInvalid and TaskInvalid always
								// start false here; only the two Invalid flags are changed below.
								var statementTransaction = new StatementTransaction {
									AccountType = reader.GetString("AccountType"),
									BillingDescription = reader.GetString("BillingDescription"),
									CardName = reader.GetString("CardName"),
									Exclude = false,
									FinancialInstitution = reader.GetString("FinancialInstitution"),
									IsCredit = reader.GetBoolean("IsCredit"),
									IsDuplicate = false,
									IsUserImported = reader.GetBoolean("IsUserImported"),
									Last4 = reader.GetString("Last4"),
									NameOnCard = reader.GetString("NameOnCard"),
									OriginalDescription = reader.GetString("OriginalDescription"),
									PostedDate = reader.GetDateTime("PostedDate"),
									ProjectDescription = reader.GetString("ProjectDescription"),
									ProjectId = reader.GetString("ProjectID"),
									ProjectInvalid = false,
									TaskDescription = reader.GetString("TaskDescription"),
									TaskId = reader.GetString("TaskID"),
									TaskInvalid = false,
									TransactionAmount = reader.GetDecimal("TransactionAmount"),
									TransactionDate = reader.GetDateTime("TransactionDate"),
									TransactionDescription = reader.GetString("TransactionDescription"),
									TransactionId = reader.GetString("TransactionID"),
									TransactionIdHash = reader.GetString("TransactionIDHash"),
									TransactionType = reader.GetString("TransactionType"),
									UserId = reader.GetString("UserID")
								};
								statementTransactions.Add(statementTransaction);
							}
						}
					}
				}
				// Project details come from the service's own GetProjects with the same context;
				// if it fails, the rows already read are discarded and only an error is returned.
				var projectsRespose = GetProjects(new Request { Context = dataAccessContext });
				if (!projectsRespose.Success) {
					Log.Warn(MethodBase.GetCurrentMethod(), projectsRespose.Message, dataAccessContext.LoginUserId);
					return new GetStatementTransactionsResponse("Error retrieving Project info");
				}
				// Rows are grouped by ProjectId so each distinct project is looked up once and
				// GetTasks runs once per valid project; for example, rows on projects A, A and B
				// give two groups. Rows with a null ProjectId are skipped and keep both flags
				// false.
				foreach (var statementProject in statementTransactions.Where(st => st.ProjectId != null).GroupBy(st => st.ProjectId)) {
					// If two projects share the same id, SingleOrDefault throws, and the general
					// catch turns that into "Unexpected Exception".
					var project = projectsRespose.Projects.SingleOrDefault(p => p.ProjectId == statementProject.Key);
					// A project that is missing from the user's list, or whose ExpenseAllowed is
					// false or null, marks every row on it as invalid for both project and task,
					// and its tasks are not fetched.
					if (project?.ExpenseAllowed != true)
						statementTransactions.Where(st => st.ProjectId == statementProject.Key).ForEach(st => {
							st.ProjectInvalid = true;
							st.TaskInvalid = true;
						});
					else {
						// Tasks are requested by the project's ProjectNumber, not by the ProjectId
						// taken from the statement row; a failed call aborts the whole response.
						var tasksRespose = GetTasks(new GetTasksRequest { Context = dataAccessContext, ProjectNumber = project.ProjectNumber });
						if (!tasksRespose.Success) {
							Log.Warn(MethodBase.GetCurrentMethod(), tasksRespose.Message, dataAccessContext.LoginUserId);
							return new GetStatementTransactionsResponse("Error retrieving Task info");
						}
						// Within one allowed project, rows are grouped by TaskId; rows with a null
						// TaskId are skipped and stay valid.
						foreach (var statementTask in statementTransactions.Where(st => st.ProjectId == statementProject.Key && st.TaskId != null).GroupBy(st => st.TaskId)) {
							var task = tasksRespose.Tasks.SingleOrDefault(t => t.TaskId == statementTask.Key);
							// A task that is missing or does not allow expenses sets only
							// TaskInvalid, because the project itself passed the check above.
							if (task?.ExpenseAllowed != true)
								statementTransactions.Where(st => st.ProjectId == statementProject.Key && st.TaskId == statementTask.Key).ForEach(st => {
									st.TaskInvalid = true;
								});
						}
					}
				}
				return new GetStatementTransactionsResponse(statementTransactions);
			} catch (LoginFailedException) {
				// LoginFailedException is caught before the general handler, so a failed database
				// login gets its own message instead of "Unexpected Exception".
				Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
				return new GetStatementTransactionsResponse("Database connection failed");
			} catch (SqlException ex) {
				Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId);
				// The SQL error number is turned into a caller-facing message by SqlErrors; the
				// full exception goes only to the log.
				return new GetStatementTransactionsResponse(SqlErrors.GetMessage(ex.Number));
			} catch (Exception ex) {
				Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId);
				return new GetStatementTransactionsResponse("Unexpected Exception");
			} finally {
				Log.Write(MethodBase.GetCurrentMethod(), "End");
			}
		}

		/// <summary>Time/Expense - Get Submission List.</summary>
		/// <param name="getSubmissionListRequest">GetSubmissionListRequest.</param>
		/// <returns>GetSubmissionListResponse.</returns>
		public GetSubmissionListResponse TimeExpense_GetSubmissionList(GetSubmissionListRequest getSubmissionListRequest) {
			Log.Write(MethodBase.GetCurrentMethod(), "Start");
			if (getSubmissionListRequest == null) {
				Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetSubmissionListRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
				return new GetSubmissionListResponse("GetSubmissionListRequest is null");
			}
			DataAccessContext dataAccessContext;
			try {
				dataAccessContext = GetDataAccessContext(getSubmissionListRequest);
			} catch (Exception ex) {
				Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
				return new GetSubmissionListResponse(string.Format("Context error: {0}", ex.Message));
			}
			try {
				var submissions = new Collection<GetSubmissionListResponse.Submission>();
				// Set to true when the query returns more rows than fit in one page.
				var hasMore = false;
				using (var dataAccess = new DataAccess(dataAccessContext)) {
					using (var sqlCommand = dataAccess.CreateSqlCommand(TimeExpense.Sql.GetSubmissionList)) {
						sqlCommand.AddString("@UserID", 15, dataAccessContext.UserId);
						// StartFrom is where this page begins, so the caller can page through the
						// list.
						sqlCommand.AddDateTime("@StartFrom", getSubmissionListRequest.StartFrom);
						// One row more than the page size is requested, and that extra row shows
						// whether another page exists. For example, with a size of 10 the query
						// asks for 11, and an eleventh dated row sets hasMore.
						sqlCommand.AddInt("@ReturnCount", DataAccess.AppSettings.SubmissionReturnCount + 1);
						using (var reader = sqlCommand.ExecuteReader()) {
							while (reader.Read()) {
								var submission = new GetSubmissionListResponse.Submission
								{
									SubmissionDateTime = reader.GetDateTimeOrDefault("SubmissionDateTime"),
									TransactionCount = reader.GetInt("TransactionCount")
								};
								// Only rows with a non-null SubmissionDateTime count toward the
								// page size, so undated rows are always added and never set
								// hasMore. Once the limit is reached, further rows are dropped and
								// only mark that more remain.
								if (submissions.Count(s => s.SubmissionDateTime != null) < DataAccess.AppSettings.SubmissionReturnCount)
									submissions.Add(submission);
								else
									hasMore = true;
							}
						}
					}
				}
				// The collection and the more-rows flag go back together, so the client can decide
				// whether to ask for the next page.
				return new GetSubmissionListResponse(submissions, hasMore);
			} catch (LoginFailedException) {
				Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
				return new GetSubmissionListResponse("Database connection failed");
			} catch (SqlException ex) {
				Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId);
				return new GetSubmissionListResponse(SqlErrors.GetMessage(ex.Number));
			} catch (Exception ex) {
				Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId);
				return new GetSubmissionListResponse("Unexpected Exception");
			} finally {
				Log.Write(MethodBase.GetCurrentMethod(), "End");
			}
		}

		/// <summary>Time/Expense - Get Submission Transactions.</summary>
		/// <param name="getSubmissionTransactionsRequest">GetSubmissionTransactionsRequest.</param>
		/// <returns>GetSubmissionTransactionsResponse.</returns>
		public GetSubmissionTransactionsResponse TimeExpense_GetSubmissionTransactions(GetSubmissionTransactionsRequest getSubmissionTransactionsRequest) {
			Log.Write(MethodBase.GetCurrentMethod(), "Start");
			if (getSubmissionTransactionsRequest == null) {
				Log.Warn(MethodBase.GetCurrentMethod(), string.Format("GetSubmissionTransactionsRequest is null\r\n{0}", OperationContext.Current.RequestContext.RequestMessage));
				return new GetSubmissionTransactionsResponse("GetSubmissionTransactionsRequest is null");
			}
			DataAccessContext dataAccessContext;
			try {
				dataAccessContext = GetDataAccessContext(getSubmissionTransactionsRequest);
			} catch (Exception ex) {
				Log.Warn(MethodBase.GetCurrentMethod(), string.Format("Context error: {0}\r\n{1}", ex.Message, OperationContext.Current.RequestContext.RequestMessage));
				return new GetSubmissionTransactionsResponse(string.Format("Context error: {0}", ex.Message));
			}
			try {
				var submissionTransactions = new Collection<SubmissionTransaction>();
				using (var dataAccess = new DataAccess(dataAccessContext)) {
					using (var sqlCommand = dataAccess.CreateSqlCommand(TimeExpense.Sql.GetSubmissionTransactions)) {
						// Unlike the other two queries, the user parameter here is added without
						// an explicit length.
						sqlCommand.AddString("@UserID", dataAccessContext.UserId);
						// The submission date chosen from the submission list selects which
						// submitted transactions are returned.
						sqlCommand.AddDateTime("@SubmissionDateTime", getSubmissionTransactionsRequest.SubmissionDateTime);
						using (var reader = sqlCommand.ExecuteReader()) {
							while (reader.Read()) {
								// TransactionType is cast from a short column, and an enum cast in
								// C# keeps values that have no named member. StatusChangedDate
								// goes through FromGpDate, while SubmittedDateTime is read from
								// the SubmissionDateTime column and may fall back to a default.
								var submissionTransaction = new SubmissionTransaction {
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
									SubmittedDateTime = reader.GetDateTimeOrDefault("SubmissionDateTime"),
									TaskDescription = reader.GetString("TaskDescription"),
									TaskId = reader.GetString("TaskID"),
									TimeAmount = reader.GetDecimal("TimeAmount"),
									TransactionDate = reader.GetDateTime("TransactionDate"),
									TransactionDescription = reader.GetString("TransactionDescription"),
									TransactionIsRejected = reader.GetBoolean("TransactionIsRejected"),
									TransactionNumber = reader.GetInt("TransactionNumber"),
									TransactionType = (TransactionType)reader.GetShort("TransactionType"),
									UserId = reader.GetString("UserID"),
									VendorInvoiceNumber = reader.GetString("VendorInvoiceNumber"),
									VoucherDocumentAmount = reader.GetDecimal("VoucherDocumentAmount"),
									VoucherNumber = reader.GetString("VoucherNumber"),
									VoucherRemainingAmount = reader.GetDecimal("VoucherRemainingAmount"),
									VoucherStatus = reader.GetString("VoucherStatus")
								};
								submissionTransactions.Add(submissionTransaction);
							}
						}
					}
				}
				// Submission transactions are returned as read, with no project or task check like
				// the one applied to statement transactions.
				return new GetSubmissionTransactionsResponse(submissionTransactions);
			} catch (LoginFailedException) {
				Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
				return new GetSubmissionTransactionsResponse("Database connection failed");
			} catch (SqlException ex) {
				Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", ex, dataAccessContext.LoginUserId);
				return new GetSubmissionTransactionsResponse(SqlErrors.GetMessage(ex.Number));
			} catch (Exception ex) {
				Log.Warn(MethodBase.GetCurrentMethod(), "Exception", ex, dataAccessContext.LoginUserId);
				return new GetSubmissionTransactionsResponse("Unexpected Exception");
			} finally {
				Log.Write(MethodBase.GetCurrentMethod(), "End");
			}
		}
	}
}
