/*
 * Handles a user's account work against the project cost database: changing the password, logging
 * in, loading the user profile, and loading or saving per-user preference settings. Every public
 * method is static and opens its own DataAccess in a using block, so each call holds its
 * connection only while it runs. LoginAsync calls ChangePasswordAsync, which opens a second
 * DataAccess of its own. Preferences are key/value rows whose keys are built from the three prefix
 * constants, so GetUserDefaultsAsync and SaveUserDefaultsAsync must build identical keys for a
 * setting to be read back. GetUserAsync chains several queries, carries the purchase tax class
 * from the first query into the last, and then scans the user's other companies for a matching
 * product version.
 */
using IxsaRen.Common;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Text;
using IxsaRen.ProjectCost.WebSuite.Shared;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using PayCodeSource = IxsaRen.ProjectCost.WebSuite.DataContracts.PayCodeSource;
using Task = System.Threading.Tasks.Task;
using CostCategory = IxsaRen.ProjectCost.WebSuite.DataContracts.CostCategory;
using StrCollection = IxsaRen.ProjectCost.WebSuite.DataContracts.StrCollection;
using WebSuiteModule = IxsaRen.ProjectCost.WebSuite.DataContracts.WebSuiteModule;

using static IxsaRen.ProjectCost.WebSuite.Shared.Extensions.SqlCommandExtensions;
using static IxsaRen.ProjectCost.WebSuite.Shared.Extensions.SqlDataReaderExtensions;
using static IxsaRen.ProjectCost.WebSuite.Shared.Extensions.StringExtensions;

namespace IxsaRen.ProjectCost.WebSuite.Web.Models
{
	public class UserModel
	{
		private const string _prefix = "WebSuite.";
		/// <summary>
		/// Second key segment for approval settings. Keys take the form WebSuite.Approval. followed
		/// by the string form of the UserDefaultTypeApproval member.
		/// </summary>
		private const string _prefixApproval = "Approval.";
		/// <summary>
		/// Second key segment for time and expense settings. Keys take the form
		/// WebSuite.TimeExpense. followed by the string form of the UserDefaultTypeTimeExpense
		/// member.
		/// </summary>
		private const string _prefixTimeExpense = "TimeExpense.";

		/// <summary>
		/// Returns null on success and a user-facing message when a rule fails, instead of
		/// throwing; LoginAsync depends on this and turns a non-blank message into an exception.
		/// The checks run in a fixed order: the old password must validate before the new one is
		/// tested for complexity, and the row is updated only when both pass. A wrong old password
		/// is therefore reported even when the new one is also too weak.
		/// </summary>
		public static async Task<string> ChangePasswordAsync(ChangePasswordRequest changePasswordRequest, DataAccessContext context)
		{
			using (DataAccess dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
			{
				if (!await dataAccess.ValidatePasswordAsync(changePasswordRequest.OldPassword).ConfigureAwait(false))
					return "Current password is incorrect";

				if (!await dataAccess.CheckPasswordComplexityAsync(changePasswordRequest.NewPassword).ConfigureAwait(false))
					return "Password is not complex enough";

				// The row to update is chosen by the DataAccess's LoginUser id, not by any value
				// in the request.
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.ChangePassword))
				{
					sqlCommand.AddString("@UserID", 15, dataAccess.LoginUser.UserId);
					// Only the value produced by DataAccess.HashPassword is sent, not the new
					// password text itself; the parameter is declared 100 characters wide.
					sqlCommand.AddString("@UserPassword", 100, DataAccess.HashPassword(changePasswordRequest.NewPassword));

					await sqlCommand.ExecuteNonQueryAsync();

					return null;
				}
			}
		}

		/// <summary>
		/// Builds the profile in five queries. The user row, pay codes, credit cards and purchase
		/// taxes are read on one DataAccess, and the company list is read on a second one created
		/// with the extra true argument. Returns null after logging a warning when the user row is
		/// missing. Otherwise the response carries a User whose collections are empty rather than
		/// null when their queries return no rows.
		/// </summary>
		public static async Task<GetUserResponse> GetUserAsync(DataAccessContext context)
		{
			User user;
			// Starts empty and is set only from the user row. It has to be captured before that
			// reader is disposed because the purchase tax query runs later on a separate command.
			string purchaseTaxClass = String.Empty;

			using (DataAccess dataAccess = await DataAccess.CreateAsync(context).ConfigureAwait(false))
			{
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.GetUser))
				{
					// Every user-data query in this method is keyed on context.UserId, while the
					// not-found warning below is logged against context.LoginUserId.
					sqlCommand.AddString("@UserID", 15, context.UserId);

					using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
					{
						if (await sqlDataReader.ReadAsync().ConfigureAwait(false))
						{
							// The collections are created empty here so the later loops can add to
							// them without null checks. HasMultipleCompanyAccess starts false and
							// becomes true only if the company scan at the end finds a match.
							user = new User
							{
								CompanyId = sqlDataReader.GetString("CompanyID"),
								CreditCards = new CreditCardCollection(),
								CurrentPeriodBegin = sqlDataReader.GetDateTime("CurrentPeriodBegin"),
								CurrentPeriodEnd = sqlDataReader.GetDateTime("CurrentPeriodEnd"),
								DefaultExpenseSubCostCategory = sqlDataReader.GetShort("DefaultExpenseSubCostCategory"),
								DefaultTimeSubCostCategory = sqlDataReader.GetShort("DefaultTimeSubCostCategory"),
								EmailAddress = sqlDataReader.GetString("EmailAddress"),
								ExpenseAllowed = sqlDataReader.GetBoolean("ExpenseAllowed"),
								ExpenseAmountsEditable = sqlDataReader.GetBoolean("ExpenseAmountsEditable"),
								ExpenseCostCategory = (CostCategory)sqlDataReader.GetInt("ExpenseCostCategory"),
								ExpensePayCodes = new V2.PayCodeCollection(),
								HasMultipleCompanyAccess = false,
								HasRejectedTransactions = sqlDataReader.GetBoolean("HasRejectedTransactions"),
								HasStatementTransactions = sqlDataReader.GetBoolean("HasStatementTransactions"),
								HasUnsubmittedTransactions = sqlDataReader.GetBoolean("HasUnsubmittedTransactions"),
								NegativeExpenseAllowed = sqlDataReader.GetBoolean("NegativeExpenseAllowed"),
								NegativeTimeAllowed = sqlDataReader.GetBoolean("NegativeTimeAllowed"),
								PayGroupId = sqlDataReader.GetString("PayGroupID"),
								PurchaseTaxes = new StrCollection(),
								RateTypeId = sqlDataReader.GetString("RateTypeID"),
								TimeBillingAmountsEditable = sqlDataReader.GetBoolean("TimeBillingAmountsEditable"),
								TimeCostAmountsEditable = sqlDataReader.GetBoolean("TimeCostAmountsEditable"),
								TimeCostAmountsViewable = sqlDataReader.GetBoolean("TimeCostAmountsViewable"),
								TimeCostCategory = (CostCategory)sqlDataReader.GetInt("TimeCostCategory"),
								TimeExpenseBillingAmountsViewable = sqlDataReader.GetBoolean("TimeExpenseBillingAmountsViewable"),
								TimePayCodes = new V2.PayCodeCollection(),
								UserId = sqlDataReader.GetString("UserID"),
								UserName = sqlDataReader.GetString("UserName"),
							};

							// Not stored on User; it is kept only to key the purchase tax query
							// below.
							purchaseTaxClass = sqlDataReader.GetString("PurchaseTaxClass");
						}
						else
						{
							// Because this branch returns, user is definitely assigned in all the
							// code after the reader, so every later step can use it directly.
							await Log.WarnAsync("User not found: " + context.UserId, context.LoginUserId).ConfigureAwait(false);

							return null;
						}
					}
				}

				// Both kinds of pay code come back in one round trip. Each half tags its rows with
				// a literal PayCodeType of 1 or 2, which also stops union from merging a code that
				// appears in both halves. The final order by leaves each list below sorted by
				// PayCodeID.
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(
					"select 1 as PayCodeType, * from dbo.pcGetUserPayCodes_TF(@UserID, 1) " +
					"union select 2 as PayCodeType, * from dbo.pcGetUserPayCodes_TF(@UserID, 2) " +
					"order by PayCodeID;"))
				{
					sqlCommand.AddString("@UserID", 15, context.UserId);

					using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
					{
						while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
						{
							// Source text goes through GetPayCodeSource, so an unrecognized code
							// becomes None instead of failing the load.
							V2.PayCode payCode = new V2.PayCode
							{
								PayCodeId = sqlDataReader.GetString("PayCodeID"),
								PayCodeDescription = sqlDataReader.GetString("PayCodeDescription"),
								DefaultPayCode = sqlDataReader.GetBoolean("DefaultPayCode"),
								Source = GetPayCodeSource(sqlDataReader.GetString("Source")),
								DecimalPlaces = sqlDataReader.GetShort("DecimalPlaces"),
							};

							// Type 1 rows go to TimePayCodes and type 2 rows to ExpensePayCodes.
							// The query above yields only these two values, and any other value
							// would fall through the switch without being added.
							switch (sqlDataReader.GetInt("PayCodeType"))
							{
								case 1:
									user.TimePayCodes.Add(payCode);
									break;
								case 2:
									user.ExpensePayCodes.Add(payCode);
									break;
							}
						}
					}
				}

				// Each entry takes only the CardName, Last4 and NameOnCard columns, and cards are
				// added in the order the query returns them.
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.GetUserCreditCards))
				{
					sqlCommand.AddString("@UserID", 15, context.UserId);

					using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
					{
						while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
						{
							V2.CreditCard creditCard = new V2.CreditCard
							{
								CardName = sqlDataReader.GetString("CardName"),
								Last4 = sqlDataReader.GetString("Last4"),
								NameOnCard = sqlDataReader.GetString("NameOnCard"),
							};

							user.CreditCards.Add(creditCard);
						}
					}
				}

				// Uses the class captured from the user row, so this query depends on the first
				// one having run; each matching PurchaseTaxID is added as a plain string.
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.GetPurchaseTaxDetail))
				{
					sqlCommand.AddString("@PurchaseTaxClass", 15, purchaseTaxClass);

					using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
					{
						while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
						{
							user.PurchaseTaxes.Add(sqlDataReader.GetString("PurchaseTaxID"));
						}
					}
				}
			}

			// The company list is read on a second DataAccess created with the extra true
			// argument, opened after the first one has been disposed.
			using (DataAccess dataAccess = await DataAccess.CreateAsync(context, true).ConfigureAwait(false))
			{
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Web.Sql.GetUserCompanies))
				{
					sqlCommand.AddString("@UserID", 15, context.UserId);

					using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
					{
						while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
						{
							string companyId = sqlDataReader.GetString("CompanyID");
							// new Version throws when the text is not a dotted version number, so
							// a malformed ProductVersion on any row makes the whole GetUserAsync
							// call fail.
							Version productVersion = new Version(sqlDataReader.GetString("ProductVersion"));

							// The current company never counts toward the flag. The comparison
							// ignores case, so COMP1 and comp1 are treated as the same company.
							if (!companyId.Equals(context.CompanyId, StringComparison.OrdinalIgnoreCase))
							{
								Registration registration = await Registration.CreateAsync(companyId).ConfigureAwait(false);

								// Only the major and minor parts have to agree. A company at
								// product version 12.0.15 matches a registration at 12.0 whatever
								// the build, while 12.1 does not. The first match sets the flag,
								// and break ends the scan, so later companies are neither
								// registered nor checked.
								if (registration.IsRegistered && productVersion.Major == registration.Version.Major &&
									productVersion.Minor == registration.Version.Minor)
								{
									user.HasMultipleCompanyAccess = true;
									break;
								}
							}
						}
					}
				}
			}

			return new GetUserResponse
			{
				User = user,
			};
		}

		/// <summary>
		/// Loads each preference row for the login user under the WebSuite. prefix into a
		/// StringDictionary, then maps the known keys onto the typed UserDefaults. A key with no
		/// row comes back as null from the StringDictionary indexer and is passed as-is to
		/// ToEnumOrDefault or ToBooleanOrDefault, while DefaultCompany becomes an empty string.
		/// Rows whose keys are not looked up below are loaded but never used.
		/// </summary>
		public static async Task<UserDefaults> GetUserDefaultsAsync(string loginUserId)
		{
			StringDictionary defaults = new StringDictionary();

			// Created with no arguments; only loginUserId and the prefix feed the query.
			using (DataAccess dataAccess = await DataAccess.CreateAsync().ConfigureAwait(false))
			{
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.GetUserDefaults))
				{
					sqlCommand.AddString("@UserID", 15, loginUserId);
					sqlCommand.AddString("@UserDefaultTypePrefix", 200, _prefix);

					using (SqlDataReader sqlDataReader = await sqlCommand.ExecuteReaderAsync().ConfigureAwait(false))
					{
						while (await sqlDataReader.ReadAsync().ConfigureAwait(false))
						{
							// StringDictionary keys are case-insensitive and Add throws on a
							// repeated key, so two rows whose DefaultType differs only in case
							// would make the whole load fail.
							defaults.Add(sqlDataReader.GetString("DefaultType"), sqlDataReader.GetString("DefaultValue"));
						}
					}
				}
			}

			// Each lookup key is rebuilt from the same prefix constants and member names that
			// SaveUserDefaultsAsync uses. A setting added in one method must be added with the
			// same key in the other, or it will not be read back.
			return new UserDefaults
			{
				ApprovalDefaults = new UserApprovalDefaults
				{
					DefaultApproveBy = defaults[_prefix + _prefixApproval + UserDefaultTypeApproval.DefaultApproveBy].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultApproveBy>(),
					DefaultIncludeApprovalType = defaults[_prefix + _prefixApproval + UserDefaultTypeApproval.DefaultIncludeApprovalType].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultIncludeApprovalType>(),
					DefaultIncludeRejectionType = defaults[_prefix + _prefixApproval + UserDefaultTypeApproval.DefaultIncludeRejectionType].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultIncludeRejectionType>(),
					DefaultIncludeTransactionType = defaults[_prefix + _prefixApproval + UserDefaultTypeApproval.DefaultIncludeTransactionType].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultIncludeTransactionType>(),
					DefaultView = defaults[_prefix + _prefixApproval + UserDefaultTypeApproval.DefaultView].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultView>(),
					DefaultViewHierarchyBy = defaults[_prefix + _prefixApproval + UserDefaultTypeApproval.DefaultViewHierarchyBy].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.HierarchyType>(),
					DefaultViewRejectionBy = defaults[_prefix + _prefixApproval + UserDefaultTypeApproval.DefaultViewRejectionBy].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultViewRejectionBy>(),
					DisplayOriginating = defaults[_prefix + _prefixApproval + UserDefaultTypeApproval.DisplayOriginating].ToBooleanOrDefault(),
					DisplayVendorInvoiceNumber = defaults[_prefix + _prefixApproval + UserDefaultTypeApproval.DisplayVendorInvoiceNumber].ToBooleanOrDefault(),
				},
				DefaultCompany = defaults[_prefix + UserDefaultType.DefaultCompany] ?? String.Empty,
				DefaultDisplayBy = defaults[_prefix + UserDefaultType.DefaultDisplayBy].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.DefaultDisplayBy>(),
				DefaultWebSuiteModule = defaults[_prefix + UserDefaultType.DefaultWebSuiteModule].ToEnumOrDefault<WebSuiteModule>(),
				TimeExpenseDefaults = new UserTimeExpenseDefaults
				{
					DefaultStartOfWeek = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.DefaultStartOfWeek].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.StartOfWeek>(),
					DefaultSubmitShowBillingDescription = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.DefaultSubmitShowBillingDescription].ToBooleanOrDefault(),
					DefaultView = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.DefaultView].ToEnumOrDefault<IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DefaultView>(),
					SaveAndNewBillingDescription = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewBillingDescription].ToBooleanOrDefault(),
					SaveAndNewCreditCard = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewCreditCard].ToBooleanOrDefault(),
					SaveAndNewCurrency = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewCurrency].ToBooleanOrDefault(),
					SaveAndNewPayCode = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewPayCode].ToBooleanOrDefault(),
					SaveAndNewProject = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewProject].ToBooleanOrDefault(),
					SaveAndNewPurchaseTax = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewPurchaseTax].ToBooleanOrDefault(),
					SaveAndNewSubCostCategory = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewSubCostCategory].ToBooleanOrDefault(),
					SaveAndNewTask = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewTask].ToBooleanOrDefault(),
					SaveAndNewTransactionDescription = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewTransactionDescription].ToBooleanOrDefault(),
					SaveAndNewUserDefinedCurrency1 = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedCurrency1].ToBooleanOrDefault(),
					SaveAndNewUserDefinedCurrency2 = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedCurrency2].ToBooleanOrDefault(),
					SaveAndNewUserDefinedDate1 = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedDate1].ToBooleanOrDefault(),
					SaveAndNewUserDefinedDate2 = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedDate2].ToBooleanOrDefault(),
					SaveAndNewUserDefinedString1 = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedString1].ToBooleanOrDefault(),
					SaveAndNewUserDefinedString2 = defaults[_prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedString2].ToBooleanOrDefault(),
				},
			};
		}

		/// <summary>
		/// Authenticates by creating a DataAccess from the supplied credentials and returns that
		/// DataAccess's LoginUser. When the account must change its password, the call either
		/// throws MustChangePasswordException carrying the requirements, so the caller can prompt
		/// and retry with NewPassword set, or changes the password first. Only after that step does
		/// the call update the last login date and the user defaults, so a login that stops at the
		/// password step records neither.
		/// </summary>
		public static async Task<LoginUser> LoginAsync(LoginRequest loginRequest, bool usingWindowsIdentity)
		{
			using (DataAccess dataAccess = await DataAccess.CreateAsync(loginRequest.LoginUserId, loginRequest.Password, usingWindowsIdentity).ConfigureAwait(false))
			{
				// The context is keyed on the authenticated user's id taken from the DataAccess,
				// not on the id typed into the request.
				DataAccessContext context = new DataAccessContext(dataAccess.LoginUser.UserId);
				// Fetched before the check because the MustChangePasswordException thrown below
				// carries it.
				PasswordRequirements passwordRequirements = await DataAccess.GetPasswordRequirementsAsync().ConfigureAwait(false);

				if (dataAccess.LoginUser.MustChangePassword)
				{
					if (String.IsNullOrWhiteSpace(loginRequest.NewPassword))
					{
						throw new MustChangePasswordException(passwordRequirements);
					}
					else
					{
						// The login password is used as the old password, so ChangePasswordAsync
						// validates it again through its own DataAccess opened from the context.
						string updateError = await ChangePasswordAsync(new ChangePasswordRequest { NewPassword = loginRequest.NewPassword, OldPassword = loginRequest.Password }, context).ConfigureAwait(false);

						if (!String.IsNullOrWhiteSpace(updateError))
						{
							// A rule failure becomes a general exception with the message
							// appended, for example: Change Password Failed: Password is not
							// complex enough.
							throw new Exception("Change Password Failed: " + updateError);
						}
					}
				}

				// Reached only when no password change was required or the forced change
				// succeeded.
				await dataAccess.UpdateLastLoginDateAsync(context.LoginUserId).ConfigureAwait(false);
				await dataAccess.UpdateUserDefaultsAsync().ConfigureAwait(false);

				return dataAccess.LoginUser;
			}
		}

		/// <summary>
		/// Writes context.CompanyId under the LastCompanyUsed key, with the WebSuite. prefix, for
		/// the login user, using a DataAccess created with the extra true argument.
		/// </summary>
		public static async Task SaveLastUsedCompanyAsync(DataAccessContext context)
		{
			using (DataAccess dataAccess = await DataAccess.CreateAsync(context, true).ConfigureAwait(false))
			{
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.SaveLastUsedCompany))
				{
					sqlCommand.AddString("@CompanyID", 15, context.CompanyId);
					sqlCommand.AddString("@UserID", 15, context.LoginUserId);
					sqlCommand.AddString("@UserDefaultType_LastCompanyUsed", 200, _prefix + UserDefaultType.LastCompanyUsed);

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
				}
			}
		}

		/// <summary>
		/// Writes the email address and then each preference that GetUserDefaultsAsync reads, one
		/// statement per key, all on one DataAccess keyed by the login user id.
		/// </summary>
		public static async Task SaveUserDefaultsAsync(SaveUserDefaultsRequest saveUserDefaultsRequest, DataAccessContext context)
		{
			UserDefaults userDefaults = saveUserDefaultsRequest.UserDefaults;

			using (DataAccess dataAccess = await DataAccess.CreateAsync(context, true).ConfigureAwait(false))
			{
				// The email change is an inline update of the login user's row and runs before any
				// preference is written.
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(
					"update pc01400 set zEmailAddress = @EmailAddress where zUserID = @UserID;"))
				{
					sqlCommand.AddString("@UserID", 15, context.LoginUserId);
					sqlCommand.AddString("@EmailAddress", 80, saveUserDefaultsRequest.EmailAddress);

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
				}

				// The command is prepared once and run repeatedly. The @UserDefaultType and
				// @UserDefaultValue parameters are built by hand so that their Value can be
				// swapped before each ExecuteNonQueryAsync, giving one database call per setting,
				// 30 in all after the email update.
				using (SqlCommand sqlCommand = dataAccess.CreateSqlCommand(Sql.SaveUserDefault))
				{
					SqlParameter defaultType;
					SqlParameter defaultValue;

					sqlCommand.AddString("@UserID", 15, context.LoginUserId);
					defaultType = new SqlParameter("@UserDefaultType", SqlDbType.VarChar, 200) { Direction = ParameterDirection.Input };
					sqlCommand.Parameters.Add(defaultType);
					defaultValue = new SqlParameter("@UserDefaultValue", SqlDbType.VarChar, 255) { Direction = ParameterDirection.Input };
					sqlCommand.Parameters.Add(defaultValue);

					defaultType.Value = _prefix + UserDefaultType.DefaultCompany;
					// A blank or whitespace-only company name is written as DBNull, so both read
					// back as a missing key that GetUserDefaultsAsync turns into an empty string.
					defaultValue.Value = String.IsNullOrWhiteSpace(userDefaults.DefaultCompany) ? DBNull.Value : (object)userDefaults.DefaultCompany;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + UserDefaultType.DefaultDisplayBy;
					// Enum settings all follow one rule: the zero member is written as DBNull and
					// any other member is sent as the boxed enum value.
					defaultValue.Value = userDefaults.DefaultDisplayBy != 0 ? (object)userDefaults.DefaultDisplayBy : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + UserDefaultType.DefaultWebSuiteModule;
					defaultValue.Value = userDefaults.DefaultWebSuiteModule != 0 ? (object)userDefaults.DefaultWebSuiteModule : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixApproval + UserDefaultTypeApproval.DefaultApproveBy;
					defaultValue.Value = userDefaults.ApprovalDefaults.DefaultApproveBy != 0 ? (object)userDefaults.ApprovalDefaults.DefaultApproveBy : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixApproval + UserDefaultTypeApproval.DefaultIncludeApprovalType;
					defaultValue.Value = userDefaults.ApprovalDefaults.DefaultIncludeApprovalType != 0 ? (object)userDefaults.ApprovalDefaults.DefaultIncludeApprovalType : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixApproval + UserDefaultTypeApproval.DefaultIncludeRejectionType;
					defaultValue.Value = userDefaults.ApprovalDefaults.DefaultIncludeRejectionType != 0 ? (object)userDefaults.ApprovalDefaults.DefaultIncludeRejectionType : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixApproval + UserDefaultTypeApproval.DefaultIncludeTransactionType;
					defaultValue.Value = userDefaults.ApprovalDefaults.DefaultIncludeTransactionType != 0 ? (object)userDefaults.ApprovalDefaults.DefaultIncludeTransactionType : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixApproval + UserDefaultTypeApproval.DefaultView;
					defaultValue.Value = userDefaults.ApprovalDefaults.DefaultView != 0 ? (object)userDefaults.ApprovalDefaults.DefaultView : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixApproval + UserDefaultTypeApproval.DefaultViewHierarchyBy;
					defaultValue.Value = userDefaults.ApprovalDefaults.DefaultViewHierarchyBy != 0 ? (object)userDefaults.ApprovalDefaults.DefaultViewHierarchyBy : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixApproval + UserDefaultTypeApproval.DefaultViewRejectionBy;
					defaultValue.Value = userDefaults.ApprovalDefaults.DefaultViewRejectionBy != 0 ? (object)userDefaults.ApprovalDefaults.DefaultViewRejectionBy : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixApproval + UserDefaultTypeApproval.DisplayOriginating;
					// Boolean settings write only true or DBNull, never false, so a false setting
					// is written the same way as one that was never set.
					defaultValue.Value = userDefaults.ApprovalDefaults.DisplayOriginating ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixApproval + UserDefaultTypeApproval.DisplayVendorInvoiceNumber;
					defaultValue.Value = userDefaults.ApprovalDefaults.DisplayVendorInvoiceNumber ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.DefaultStartOfWeek;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.DefaultStartOfWeek != 0 ? (object)userDefaults.TimeExpenseDefaults.DefaultStartOfWeek : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.DefaultSubmitShowBillingDescription;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.DefaultSubmitShowBillingDescription ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.DefaultView;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.DefaultView != 0 ? (object)userDefaults.TimeExpenseDefaults.DefaultView : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewBillingDescription;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewBillingDescription ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewCreditCard;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewCreditCard ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewCurrency;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewCurrency ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewPayCode;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewPayCode ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewProject;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewProject ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewPurchaseTax;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewPurchaseTax ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewSubCostCategory;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewSubCostCategory ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewTask;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewTask ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewTransactionDescription;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewTransactionDescription ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedCurrency1;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency1 ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedCurrency2;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency2 ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedDate1;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate1 ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedDate2;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate2 ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedString1;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString1 ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);

					defaultType.Value = _prefix + _prefixTimeExpense + UserDefaultTypeTimeExpense.SaveAndNewUserDefinedString2;
					defaultValue.Value = userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString2 ? (object)true : DBNull.Value;

					await sqlCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
				}
			}
		}

		/// <summary>
		/// Source codes are compared without regard to case. Any value other than PC or UPR,
		/// including an empty one, is treated as no pay code (a cost category). A null source throws.
		/// </summary>
		private static PayCodeSource GetPayCodeSource(string source)
		{
			// For example, Upr is uppercased to UPR and maps to PayCodeSource.UPR;
			// ToUpperInvariant gives the same result whatever the current culture.
			switch (source.ToUpperInvariant())
			{
				case "PC":
					return PayCodeSource.PC;
				case "UPR":
					return PayCodeSource.UPR;
				default:
					return PayCodeSource.None;
			}
		}
	}
}
