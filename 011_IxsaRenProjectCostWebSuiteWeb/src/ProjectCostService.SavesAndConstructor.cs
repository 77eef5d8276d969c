/*
 * Saves attachment headers, attachment parts, the last used company and a user's default settings
 * with parameterized SQL commands, and resolves the calling Windows user when the service is
 * created. Each public save method follows the same shape: it logs a start entry, rejects a null
 * request, builds a DataAccessContext from the request, runs its commands inside using blocks, and
 * turns any failure into a Response that carries a message. SaveAttachment and SaveAttachmentPart
 * share the TransactionNumber and attachment number parameters, and the part method can check a
 * SHA-1 checksum and rejects an attachment once the database reports a total size over the
 * configured maximum. The user settings methods connect to the system database rather than the
 * database named in the context.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using System.Web;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
	public partial class ProjectCostService : IProjectCostService
	{
		#region Methods

		public Response SaveAttachment(SaveAttachmentRequest saveAttachmentRequest)
		{
			Log.Write(MethodBase.GetCurrentMethod(), "Start");

			// There is no context or user id yet at this point, so the raw incoming WCF message is
			// logged instead to help trace who sent the null request.
			if (saveAttachmentRequest == null)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), $"SaveAttachmentRequest is null\r\n{OperationContext.Current.RequestContext.RequestMessage}");
				return new Response("SaveAttachmentRequest is null");
			}

			DataAccessContext dataAccessContext;

			// Building the context gets its own try so that its failure returns a "Context error"
			// response. It also ensures that dataAccessContext is assigned before the later catch
			// blocks read its LoginUserId.
			try
			{
				dataAccessContext = GetDataAccessContext(saveAttachmentRequest);
			}
			catch (Exception exception)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), $"Context error: {exception.Message}\r\n{OperationContext.Current.RequestContext.RequestMessage}");
				return new Response($"Context error: {exception.Message}");
			}

			try
			{
				// Both the DataAccess and the command are disposed by the using blocks, including
				// on the early error return inside them.
				using (var dataAccess = new DataAccess(dataAccessContext))
				using (var command = dataAccess.CreateSqlCommand(Sql.SaveAttachment))
				{
					command.AddString("@AttachmentName", 80, saveAttachmentRequest.AttachmentName);
					// The int is cast to short in an unchecked context, so values outside -32768
					// to 32767 wrap instead of failing; for example, 40000 becomes -25536. The
					// request's AttachmentNumber is sent under the name @TempAttachmentNumber
					// here.
					command.AddShort("@TempAttachmentNumber", (short)saveAttachmentRequest.AttachmentNumber);
					command.AddString("@AttachmentType", 10, saveAttachmentRequest.AttachmentType);
					command.AddString("@Comment", 60, saveAttachmentRequest.Comment);
					command.AddShort("@TotalParts", (short)saveAttachmentRequest.TotalParts);
					command.AddInt("@TransactionNumber", saveAttachmentRequest.TransactionNumber);
					// @Error and @ErrorMessage are added without values and are read back after
					// ExecuteNonQuery, so they carry the command's result.
					command.AddBoolean("@Error");
					command.AddString("@ErrorMessage", 255);
					// Execute command
					command.ExecuteNonQuery();
					// Return error if needed
					bool? error = command.GetBoolean("@Error");
					// A null @Error counts as success; only an explicit true returns the error
					// message.
					if (error.HasValue && error.Value)
					{
						string errorMessage = command.GetString("@ErrorMessage");
						Log.Warn(MethodBase.GetCurrentMethod(), $"Save attachment error: {errorMessage}", dataAccessContext.LoginUserId);
						return new Response($"Error saving attachment: {errorMessage}");
					}
					// Done saving attachment
					return new Response();
				}
			}
			catch (LoginFailedException)
			{
				// A failed database login returns a fixed message, and no exception detail reaches
				// the caller.
				Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
				return new Response("Database connection failed");
			}
			catch (SqlException sqlException)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", sqlException, dataAccessContext.LoginUserId);
				// The SQL error number is passed through SqlErrors.GetMessage, so the caller gets
				// that mapped text rather than the raw exception message.
				return new Response(SqlErrors.GetMessage(sqlException.Number));
			}
			catch (Exception exception)
			{
				// Any other exception is logged in full, but the caller only sees the generic
				// text.
				Log.Warn(MethodBase.GetCurrentMethod(), "Exception", exception, dataAccessContext.LoginUserId);
				return new Response("Unexpected Exception");
			}
			finally
			{
				// The finally block runs after every return inside the try, so each path past
				// context creation logs "End". The earlier null-request and context-error returns
				// log only "Start".
				Log.Write(MethodBase.GetCurrentMethod(), "End");
			}
		}

		/// <summary>
		/// Stores one numbered chunk of an attachment. It can first check the chunk against a SHA-1
		/// checksum from the client. After the write, it reads back the total size the database
		/// reports and rejects the attachment if that total is over MaxAttachmentSize.
		/// </summary>
		public Response SaveAttachmentPart(SaveAttachmentPartRequest saveAttachmentPartRequest)
		{
			Log.Write(MethodBase.GetCurrentMethod(), "Start");

			if (saveAttachmentPartRequest == null)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), $"SaveAttachmentPartRequest is null\r\n{OperationContext.Current.RequestContext.RequestMessage}");
				return new Response("SaveAttachmentPartRequest is null");
			}

			DataAccessContext dataAccessContext;

			try
			{
				dataAccessContext = GetDataAccessContext(saveAttachmentPartRequest);
			}
			catch (Exception exception)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), $"Context error: {exception.Message}\r\n{OperationContext.Current.RequestContext.RequestMessage}");
				return new Response($"Context error: {exception.Message}");
			}

			// If we've received a Checksum then confirm that we have a valid attachment part
			if (saveAttachmentPartRequest.Checksum != null && saveAttachmentPartRequest.Checksum.Length > 0)
			{
				// The checksum is checked before any database work, so a chunk whose hash differs
				// is never sent to the database. A null or zero-length Checksum skips the check
				// entirely.
				using (var sha1 = new SHA1CryptoServiceProvider())
				{
					// The hash covers the whole AttachmentPart byte array and is compared with the
					// client's bytes through the ArrayEquals extension.
					byte[] hash = sha1.ComputeHash(saveAttachmentPartRequest.AttachmentPart);
					if (!hash.ArrayEquals(saveAttachmentPartRequest.Checksum))
					{
						// Return error
						Log.Warn(MethodBase.GetCurrentMethod(), "Checksums do not match", dataAccessContext.LoginUserId);
						return new Response("Checksums do not match");
					}
				}
			}

			try
			{
				using (var dataAccess = new DataAccess(dataAccessContext))
				using (var command = dataAccess.CreateSqlCommand(Sql.SaveAttachmentPart))
				{
					// AttachmentNumber and AttachmentPartNumber are cast to short the same way as
					// in SaveAttachment, so values above 32767 wrap.
					command.AddShort("@AttachmentNumber", (short)saveAttachmentPartRequest.AttachmentNumber);
					command.AddImage("@AttachmentPart", saveAttachmentPartRequest.AttachmentPart);
					command.AddShort("@AttachmentPartNumber", (short)saveAttachmentPartRequest.AttachmentPartNumber);
					command.AddInt("@TransactionNumber", saveAttachmentPartRequest.TransactionNumber);
					// @TotalSize is added without a value and read back after execution as the
					// running size the database reports.
					command.AddBigInt("@TotalSize");
					command.AddBoolean("@Error");
					command.AddString("@ErrorMessage", 255);
					// Execute command
					command.ExecuteNonQuery();
					// Return error if needed
					long? totalSize;
					{
						// A true @Error returns at once, before @TotalSize is read.
						bool? error = command.GetBoolean("@Error");
						if (error.HasValue && error.Value)
						{
							string errorMessage = command.GetString("@ErrorMessage");
							Log.Warn(MethodBase.GetCurrentMethod(), $"Save attachment part error: {errorMessage}", dataAccessContext.LoginUserId);
							return new Response($"Error saving attachment: {errorMessage}");
						}
						// Ensure we have a value for totalSize
						totalSize = command.GetBigInt("@TotalSize");
						// The size comparison below needs a value, so a null total is treated as a
						// failure rather than as zero.
						if (!totalSize.HasValue)
						{
							Log.Warn(MethodBase.GetCurrentMethod(), "Error retrieving total size", dataAccessContext.LoginUserId);
							return new Response("Error retrieving total size");
						}
					}
					// Confirm that totalSize has not exceeded the maximum attachment size
					if (totalSize.Value > DataAccess.AppSettings.MaxAttachmentSize)
					{
						Log.Warn(MethodBase.GetCurrentMethod(), "Attachment exceeds maximum size allowed", dataAccessContext.LoginUserId);
						return new Response("Attachment exceeds maximum size allowed");
					}
					// Done saving attachment
					return new Response();
				}
			}
			catch (LoginFailedException)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
				return new Response("Database connection failed");
			}
			catch (SqlException sqlException)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", sqlException, dataAccessContext.LoginUserId);
				return new Response(SqlErrors.GetMessage(sqlException.Number));
			}
			catch (Exception exception)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "Exception", exception, dataAccessContext.LoginUserId);
				return new Response("Unexpected Exception");
			}
			finally
			{
				Log.Write(MethodBase.GetCurrentMethod(), "End");
			}
		}

		/// <summary>
		/// Public entry point: passing null as the override makes the database named in the context
		/// the one recorded.
		/// </summary>
		public Response SaveLastUsedCompany(Request saveLastUsedCompanyRequest)
		{
			return SaveLastUsedCompany(saveLastUsedCompanyRequest, null);
		}

		/// <summary>
		/// The databaseOverride lets internal callers record a company other than the one in the
		/// request's context. The write itself always goes to the system database.
		/// </summary>
		internal Response SaveLastUsedCompany(Request saveLastUsedCompanyRequest, string databaseOverride)
		{
			Log.Write(MethodBase.GetCurrentMethod(), "Start");

			if (saveLastUsedCompanyRequest == null)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), $"SaveLastUsedCompanyRequest is null\r\n{OperationContext.Current.RequestContext.RequestMessage}");
				return new Response("SaveLastUsedCompanyRequest is null");
			}

			DataAccessContext dataAccessContext;
			string database;

			try
			{
				dataAccessContext = GetDataAccessContext(saveLastUsedCompanyRequest);
			}
			catch (Exception exception)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), $"Context error: {exception.Message}\r\n{OperationContext.Current.RequestContext.RequestMessage}");
				return new Response($"Context error: {exception.Message}");
			}

			// Only null falls back to the context database; an empty string override is used as it
			// stands.
			database = databaseOverride ?? dataAccessContext.Database;

			try
			{
				// This connects to AppSettings.SystemDatabase rather than the company database,
				// because the last-used setting is stored per user there.
				using (var dataAccess = new DataAccess(dataAccessContext, DataAccess.AppSettings.SystemDatabase))
				using (var command = dataAccess.CreateSqlCommand(Sql.SaveLastUsedCompany))
				{
					// The company id is sized to 15 and the settings key to 200, matching the
					// parameter sizes SaveUserDefaults uses.
					command.AddString("@CompanyID", 15, database);
					command.AddString("@UserID", 15, dataAccessContext.LoginUserId);
					// The key is "WebSuite." followed by the text of
					// UserDefaultType.LastCompanyUsed, which is the same prefix style
					// SaveUserDefaults uses for its own keys.
					command.AddString("@UserDefaultType_LastCompanyUsed", 200, $"WebSuite.{UserDefaultType.LastCompanyUsed}");
					// This command has no output parameters, so success means only that
					// ExecuteNonQuery did not throw.
					command.ExecuteNonQuery();
					return new Response();
				}
			}
			catch (LoginFailedException)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
				return new Response("Database connection failed");
			}
			catch (SqlException sqlException)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", sqlException, dataAccessContext.LoginUserId);
				return new Response(SqlErrors.GetMessage(sqlException.Number));
			}
			catch (Exception exception)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "Exception", exception, dataAccessContext.LoginUserId);
				return new Response("Unexpected Exception");
			}
			finally
			{
				Log.Write(MethodBase.GetCurrentMethod(), "End");
			}
		}

		/// <summary>
		/// Writes the user's email address and then one row per default setting. Each setting is a
		/// key and value pair sent through a single reused command, and all of it runs against the
		/// system database.
		/// </summary>
		public Response SaveUserDefaults(SaveUserDefaultsRequest saveUserDefaultsRequest)
		{
			Log.Write(MethodBase.GetCurrentMethod(), "Start");

			if (saveUserDefaultsRequest == null)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), $"SaveUserDefaultsRequest is null\r\n{OperationContext.Current.RequestContext.RequestMessage}");
				return new Response("SaveUserDefaultsRequest is null");
			}

			DataAccessContext dataAccessContext;

			try
			{
				dataAccessContext = GetDataAccessContext(saveUserDefaultsRequest);
			}
			catch (Exception exception)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), $"Context error: {exception.Message}\r\n{OperationContext.Current.RequestContext.RequestMessage}");
				return new Response($"Context error: {exception.Message}");
			}

			try
			{
				// If UserDefaults, or its ApprovalDefaults or TimeExpenseDefaults, is null, the
				// first member access throws NullReferenceException. The general catch then turns
				// that into "Unexpected Exception".
				UserDefaults userDefaults = saveUserDefaultsRequest.UserDefaults;
				using (var dataAccess = new DataAccess(dataAccessContext, DataAccess.AppSettings.SystemDatabase))
				{
					// Email address
					using (var command = dataAccess.CreateSqlCommand("update pc01400 set zEmailAddress = @EmailAddress where zUserID = @UserID;"))
					{
						command.AddString("@UserID", 15, dataAccessContext.LoginUserId);
						command.AddString("@EmailAddress", 80, saveUserDefaultsRequest.EmailAddress);
						command.ExecuteNonQuery();
					}
					// User defaults
					using (var command = dataAccess.CreateSqlCommand(Sql.SaveUserDefault))
					{
						command.AddString("@UserID", 15, dataAccessContext.LoginUserId);
						// The two parameters are created once, and only their Value is changed
						// before each ExecuteNonQuery, so the same command runs once per setting.
						// Keys are limited to 200 characters and values to 255.
						SqlParameter sqlParameterUserDefaultType = new SqlParameter("@UserDefaultType", SqlDbType.VarChar, 200) { Direction = ParameterDirection.Input };
						command.Parameters.Add(sqlParameterUserDefaultType);
						SqlParameter sqlParameterUserDefaultValue = new SqlParameter("@UserDefaultValue", SqlDbType.VarChar, 255) { Direction = ParameterDirection.Input };
						command.Parameters.Add(sqlParameterUserDefaultValue);
						// DefaultCompany
						sqlParameterUserDefaultType.Value = $"WebSuite.{UserDefaultType.DefaultCompany}";
						// An empty or whitespace-only company is written as NULL rather than as
						// the blank string.
						sqlParameterUserDefaultValue.Value = string.IsNullOrWhiteSpace(userDefaults.DefaultCompany) ? (object)DBNull.Value : userDefaults.DefaultCompany;
						command.ExecuteNonQuery();
						// DefaultDisplayBy
						sqlParameterUserDefaultType.Value = $"WebSuite.{UserDefaultType.DefaultDisplayBy}";
						// For numeric settings, zero is written as NULL and any other value is
						// sent as it is. For example, DefaultDisplayBy 0 sends NULL, while 2 sends
						// 2.
						sqlParameterUserDefaultValue.Value = userDefaults.DefaultDisplayBy == 0 ? (object)DBNull.Value : userDefaults.DefaultDisplayBy;
						command.ExecuteNonQuery();
						// DefaultWebSuiteModule
						sqlParameterUserDefaultType.Value = $"WebSuite.{UserDefaultType.DefaultWebSuiteModule}";
						sqlParameterUserDefaultValue.Value = userDefaults.DefaultWebSuiteModule == 0 ? (object)DBNull.Value : userDefaults.DefaultWebSuiteModule;
						command.ExecuteNonQuery();
						// DefaultApproveBy
						sqlParameterUserDefaultType.Value = $"WebSuite.Approval.{UserDefaultTypeApproval.DefaultApproveBy}";
						sqlParameterUserDefaultValue.Value = userDefaults.ApprovalDefaults.DefaultApproveBy == 0 ? (object)DBNull.Value : userDefaults.ApprovalDefaults.DefaultApproveBy;
						command.ExecuteNonQuery();
						// DefaultIncludeApprovalType
						sqlParameterUserDefaultType.Value = $"WebSuite.Approval.{UserDefaultTypeApproval.DefaultIncludeApprovalType}";
						sqlParameterUserDefaultValue.Value = userDefaults.ApprovalDefaults.DefaultIncludeApprovalType == 0 ? (object)DBNull.Value : userDefaults.ApprovalDefaults.DefaultIncludeApprovalType;
						command.ExecuteNonQuery();
						// DefaultIncludeRejectionType
						sqlParameterUserDefaultType.Value = $"WebSuite.Approval.{UserDefaultTypeApproval.DefaultIncludeRejectionType}";
						sqlParameterUserDefaultValue.Value = userDefaults.ApprovalDefaults.DefaultIncludeRejectionType == 0 ? (object)DBNull.Value : userDefaults.ApprovalDefaults.DefaultIncludeRejectionType;
						command.ExecuteNonQuery();
						// DefaultIncludeTransactionType
						sqlParameterUserDefaultType.Value = $"WebSuite.Approval.{UserDefaultTypeApproval.DefaultIncludeTransactionType}";
						sqlParameterUserDefaultValue.Value = userDefaults.ApprovalDefaults.DefaultIncludeTransactionType == 0 ? (object)DBNull.Value : userDefaults.ApprovalDefaults.DefaultIncludeTransactionType;
						command.ExecuteNonQuery();
						// DefaultView
						sqlParameterUserDefaultType.Value = $"WebSuite.Approval.{UserDefaultTypeApproval.DefaultView}";
						sqlParameterUserDefaultValue.Value = userDefaults.ApprovalDefaults.DefaultView == 0 ? (object)DBNull.Value : userDefaults.ApprovalDefaults.DefaultView;
						command.ExecuteNonQuery();
						// DefaultViewHierarchyBy
						sqlParameterUserDefaultType.Value = $"WebSuite.Approval.{UserDefaultTypeApproval.DefaultViewHierarchyBy}";
						sqlParameterUserDefaultValue.Value = userDefaults.ApprovalDefaults.DefaultViewHierarchyBy == 0 ? (object)DBNull.Value : userDefaults.ApprovalDefaults.DefaultViewHierarchyBy;
						command.ExecuteNonQuery();
						// DefaultViewRejectionBy
						sqlParameterUserDefaultType.Value = $"WebSuite.Approval.{UserDefaultTypeApproval.DefaultViewRejectionBy}";
						sqlParameterUserDefaultValue.Value = userDefaults.ApprovalDefaults.DefaultViewRejectionBy == 0 ? (object)DBNull.Value : userDefaults.ApprovalDefaults.DefaultViewRejectionBy;
						command.ExecuteNonQuery();
						// DisplayOriginating
						sqlParameterUserDefaultType.Value = $"WebSuite.Approval.{UserDefaultTypeApproval.DisplayOriginating}";
						// For flag settings, true is sent as true and false is sent as NULL, so a
						// false flag and an unset flag are stored the same way.
						sqlParameterUserDefaultValue.Value = userDefaults.ApprovalDefaults.DisplayOriginating ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// DisplayVendorInvoiceNumber
						sqlParameterUserDefaultType.Value = $"WebSuite.Approval.{UserDefaultTypeApproval.DisplayVendorInvoiceNumber}";
						sqlParameterUserDefaultValue.Value = userDefaults.ApprovalDefaults.DisplayVendorInvoiceNumber ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// DefaultStartOfWeek
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.DefaultStartOfWeek}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.DefaultStartOfWeek == 0 ? (object)DBNull.Value : userDefaults.TimeExpenseDefaults.DefaultStartOfWeek;
						command.ExecuteNonQuery();
						// DefaultSubmitShowBillingDescription
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.DefaultSubmitShowBillingDescription}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.DefaultSubmitShowBillingDescription ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// DefaultView
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.DefaultView}";
						// DefaultView is also written in the approval block, but the different
						// prefix gives it a separate key.
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.DefaultView == 0 ? (object)DBNull.Value : userDefaults.TimeExpenseDefaults.DefaultView;
						command.ExecuteNonQuery();
						// SaveAndNewBillingDescription
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewBillingDescription}";
						// Each SaveAndNew flag below follows the same rule: true is written as
						// true and false as NULL.
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewBillingDescription ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewCreditCard
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewCreditCard}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewCreditCard ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewCurrency
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewCurrency}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewCurrency ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewPayCode
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewPayCode}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewPayCode ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewProject
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewProject}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewProject ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewPurchaseTax
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewPurchaseTax}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewPurchaseTax ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewSubCostCategory
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewSubCostCategory}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewSubCostCategory ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewTask
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewTask}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewTask ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewTransactionDescription
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewTransactionDescription}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewTransactionDescription ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewUserDefinedCurrency1
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedCurrency1}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency1 ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewUserDefinedCurrency2
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedCurrency2}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency2 ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewUserDefinedDate1
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedDate1}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate1 ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewUserDefinedDate2
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedDate2}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate2 ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewUserDefinedString1
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedString1}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString1 ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
						// SaveAndNewUserDefinedString2
						sqlParameterUserDefaultType.Value = $"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedString2}";
						sqlParameterUserDefaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString2 ? (object)true : DBNull.Value;
						command.ExecuteNonQuery();
					}
				}
				// This is reached only after every write has run and both using blocks have closed
				// the command and the connection.
				return new Response();
			}
			catch (LoginFailedException)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "Database connection failed", dataAccessContext.LoginUserId);
				return new Response("Database connection failed");
			}
			catch (SqlException sqlException)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "SqlException", sqlException, dataAccessContext.LoginUserId);
				return new Response(SqlErrors.GetMessage(sqlException.Number));
			}
			catch (Exception exception)
			{
				Log.Warn(MethodBase.GetCurrentMethod(), "Exception", exception, dataAccessContext.LoginUserId);
				return new Response("Unexpected Exception");
			}
			finally
			{
				Log.Write(MethodBase.GetCurrentMethod(), "End");
			}
		}

		#endregion

		#region Constructors

		public ProjectCostService()
		{
			// The Windows identity is taken from the WCF security context first.
			WindowsIdentity windowsIdentity = ServiceSecurityContext.Current?.WindowsIdentity;
			if (windowsIdentity == null)
			{
				// When WCF supplies no Windows identity, this falls back to the ASP.NET request's
				// LogonUserIdentity. The null-conditional operators leave the value null if
				// neither source is present.
				windowsIdentity = HttpContext.Current?.Request?.LogonUserIdentity;
			}
			// The user is resolved once per service instance, before any request method runs, and
			// the assembly info is logged after that.
			LoginUserIdFromWindowsIdentity = GetProjectCostUserFromWindowsIdentity(windowsIdentity);
			Log.WriteAssemblyInfo(MethodBase.GetCurrentMethod());
		}

		#endregion

		#region Properties

		/// <summary>
		/// Set only by the constructor; other members read it as the user derived from the caller's
		/// Windows identity.
		/// </summary>
		internal string LoginUserIdFromWindowsIdentity { get; private set; }

		#endregion
	}
}
