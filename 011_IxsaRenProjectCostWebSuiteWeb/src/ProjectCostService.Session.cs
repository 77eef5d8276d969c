/*
 * Implements the session operations of the project cost web service: signing a user in, signing
 * them out, and priming the ASP.NET session before a report is shown. Login turns the request into
 * a DataAccessContext, checks a lockout kept per client IP address, opens the system database, and
 * builds a LoginResponse from the user's usable companies, default company, user, pay group,
 * stored defaults and app settings. Login, Logout and PrepareReport all share the ASP.NET session
 * entry "SessionContext". Login removes it, Logout abandons the whole session, and PrepareReport
 * sets it only when a database connection succeeds.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using Shared;
    using Shared.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Data.SqlClient;
    using System.Linq;
    using System.ServiceModel;
    using System.Web;

    using DataContracts;
    using DataContracts.TimeExpense;

    public partial class ProjectCostService : IProjectCostService
    {
        /// <summary>
        /// Every failure is turned into a LoginResponse rather than thrown. The one exception is a
        /// failure inside the logging itself or in reading OperationContext, which happens before
        /// the try blocks.
        /// </summary>
        public LoginResponse Login(object loginRequest)
        {
            Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "Start");

            // A null request gets a plain message response. It is logged with the raw WCF request
            // message so that malformed calls can be traced.
            if (loginRequest == null)
            {
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        $"LoginRequest is null\r\n{OperationContext.Current.RequestContext.RequestMessage}",
                        null,
                        true);
                return new LoginResponse("LoginRequest is null");
            }

            // Declared outside the main try so that the catch blocks below can log
            // context.LoginUserId. This is safe because every path where building the context
            // fails has already returned.
            DataAccessContext context;
            try
            {
                // Any failure to build the context is reported as InvalidCredentials. It does not
                // count toward the lockout, because Lockout.IncorrectPassword is only called from
                // the LoginFailedException handler.
                context = GetDataAccessContext(loginRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        $"Context error: {ex.Message}\r\n{OperationContext.Current.RequestContext.RequestMessage}",
                        null,
                        true);
                return new LoginResponse(LoginStatus.InvalidCredentials);
            }

            try
            {
                // A login attempt first drops any session context left from earlier. An old report
                // context therefore does not survive a new sign-in, whether it succeeds or fails.
                HttpContext.Current.Session.Remove("SessionContext");

                // The lockout is keyed by the client's host address, not by user id. This check
                // runs before the database is touched, so a locked-out address gets LockedOut even
                // with correct credentials.
                if (Lockout.LockedOut(HttpContext.Current.Request.UserHostAddress))
                {
                    Log.Warn(
                            System.Reflection.MethodBase.GetCurrentMethod(),
                            "User Locked Out",
                            context.LoginUserId,
                            true);
                    return new LoginResponse(LoginStatus.LockedOut, "Locked out. Try again later");
                }

                // Any LoginFailedException thrown while the connection is built, or later in this
                // block, is caught below. The InvalidCredentials reason is what feeds
                // Lockout.IncorrectPassword.
                using (DataAccess da = new DataAccess(context, DataAccess.AppSettings.SystemDatabase))
                {
                    // The address's failure record is reset only once constructing DataAccess has
                    // returned without throwing.
                    Lockout.CorrectPassword(HttpContext.Current.Request.UserHostAddress);

                    // The password requirements are read up front. They are returned both in the
                    // MustChangePassword response and later in SystemSettings.
                    PasswordRequirements passwordRequirements = da.GetPasswordRequirements();

                    // A user flagged to change their password can only go on if the same request
                    // carries a new password. Otherwise they get the requirements back and must
                    // resubmit.
                    if (da.LoginUser.MustChangePassword)
                    {
                        if (string.IsNullOrWhiteSpace(context.NewLoginPassword))
                        {
                            return new LoginResponse(LoginStatus.MustChangePassword, "Must Change Password", passwordRequirements);
                        }
                        else
                        {
                            // The forced change reuses the public ChangePassword operation,
                            // passing the login password as the old password.
                            Response response =
                                    this.ChangePassword(
                                            new ChangePasswordRequest()
                                            {
                                                Context = context,
                                                OldPassword = context.LoginPassword,
                                                NewPassword = context.NewLoginPassword,
                                            });

                            if (response.Success)
                            {
                                // Called only after a successful change and before any further
                                // database work, so the rest of the login runs after the context
                                // has been told of the change.
                                context.PasswordChanged();
                            }
                            else
                            {
                                // A failed change ends the login with ChangePasswordError.
                                // ChangePassword's own message is not passed on.
                                return new LoginResponse(LoginStatus.ChangePasswordError);
                            }
                        }
                    }

                    // The last-login date and the user defaults are written before any company
                    // check. They are updated even when the login later fails with
                    // NoValidCompanies or a lookup error.
                    da.UpdateLastLoginDate(context.LoginUserId);

                    da.UpdateUserDefaults();

                    Collection<LoginUserCompany> companies = new Collection<LoginUserCompany>();

                    // Stays null unless a row that passes the filter below is flagged
                    // DefaultCompany. If several rows are flagged, the last one read wins because
                    // each match overwrites it.
                    string defaultCompany = null;
                    using (SqlCommand cm = da.CreateSqlCommand(Sql.GetUserCompanies))
                    {
                        cm.AddString("@UserID", 15, da.LoginUser.UserId);

                        // Both default-type parameters carry the same "WebSuite." prefix that the
                        // user-defaults keys use further down.
                        cm.AddString("@UserDefaultType_DefaultCompany", 200, string.Concat("WebSuite.", UserDefaultType.DefaultCompany));
                        cm.AddString("@UserDefaultType_LastCompanyUsed", 200, string.Concat("WebSuite.", UserDefaultType.LastCompanyUsed));

                        using (SqlDataReader reader = cm.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Both version columns must parse as System.Version. A malformed
                                // or null value throws here and ends in the generic handler as
                                // "Unexpected Exception".
                                Version productVersion = new Version(reader.GetString("ProductVersion"));
                                Version expectedWebsuiteVersion = new Version(reader.GetString("ExpectedWebSuiteVersion"));

                                Registration reg = new Registration(context, reader.GetString("CompanyID"));

                                if (reg.IsRegistered
                                        && productVersion >= System.Version.Parse("18.1.1")
                                            && System.Version.Parse("18.1.2") >= expectedWebsuiteVersion)
                                {
                                    // Each approval permission needs both the registered
                                    // enterprise suite module and the database flag. If the module
                                    // is not registered, all five approval permissions are false
                                    // whatever the row says.
                                    LoginUserCompany loginUserCompany = new LoginUserCompany()
                                    {
                                        ApprovalAllowed =
                                                reg.EnterpriseSuiteModuleRegistered
                                                    && reader.GetBoolean("ApprovalAllowed"),
                                        ApprovalInvoiceAllowed =
                                                reg.EnterpriseSuiteModuleRegistered
                                                    && reader.GetBoolean("ApprovalInvoiceAllowed"),
                                        ApprovalTimeAmountsEditable =
                                                reg.EnterpriseSuiteModuleRegistered
                                                    && reader.GetBoolean("ApprovalTimeAmountsEditable"),
                                        ApprovalTimeBillingAmountsViewable =
                                                reg.EnterpriseSuiteModuleRegistered
                                                    && reader.GetBoolean("ApprovalTimeBillingAmountsViewable"),
                                        ApprovalTimeCostAmountsViewable =
                                                reg.EnterpriseSuiteModuleRegistered
                                                    && reader.GetBoolean("ApprovalTimeCostAmountsViewable"),
                                        CompanyId = reader.GetString("CompanyID"),
                                        CompanyName = reader.GetString("CompanyName"),
                                    };

                                    if (reader.GetBoolean("DefaultCompany"))
                                    {
                                        defaultCompany = loginUserCompany.CompanyId;
                                    }

                                    companies.Add(loginUserCompany);
                                }
                            }
                        }
                    }

                    // Rows dropped by the registration or version filter do not count. A user
                    // whose every company fails that filter gets NoValidCompanies.
                    if (companies.Count == 0)
                    {
                        Log.Warn(
                                System.Reflection.MethodBase.GetCurrentMethod(),
                                "No valid companies for this user", context.LoginUserId,
                                true);
                        return new LoginResponse(LoginStatus.NoValidCompanies, "No valid companies for this user");
                    }

                    // If no kept company was flagged as default, the first kept company in reader
                    // order is used. For example, with kept rows A and B and neither flagged, A
                    // becomes the default.
                    defaultCompany = defaultCompany ?? companies[0].CompanyId;

                    // The chosen default is recorded as the last company used, whether it came
                    // from the flag or from the fallback above.
                    Response response1 = SaveLastUsedCompany(new Request() { Context = context }, defaultCompany);
                    if (!response1.Success)
                    {
                        // non-fatal, just writing to the log for traceability
                        Log.Warn(
                                System.Reflection.MethodBase.GetCurrentMethod(),
                                $"Login.SaveLastUsedCompany() failed: {response1.Message}",
                                context.LoginUserId,
                                true);
                    }

                    // This makes one emulate-users call per usable company. It runs before the
                    // default company, user and pay group are loaded.
                    foreach (LoginUserCompany loginUserCompany in companies)
                    {
                        GetEmulateUsersResponse getEmulateUsersResponse =
                            this.TimeExpense_GetEmulateUsers(
                                new Request() { Context = context },
                                loginUserCompany.CompanyId);

                        if (getEmulateUsersResponse.Success)
                        {
                            // The user's own id does not count; the comparison ignores case. A
                            // list holding only "JSMITH" for login user "jsmith" leaves
                            // HasEmulateUsers false.
                            if (getEmulateUsersResponse.EmulateUsers.Any(
                                i => !i.UserId.Equals(context.LoginUserId, StringComparison.OrdinalIgnoreCase)))
                            {
                                loginUserCompany.HasEmulateUsers = true;
                            }
                        }
                        else if (!getEmulateUsersResponse.Success)
                        {
                            // A failed lookup for any single company aborts the whole login, even
                            // if the other companies would have succeeded.
                            return new LoginResponse(
                                string.Format("Get Emulate Users failed: {0}", getEmulateUsersResponse.Message));
                        }
                    }

                    // The company, user and pay group are all read for the default company only.
                    // The response carries full details for that one company, while the others
                    // appear only as LoginUserCompany entries.
                    GetCompanyResponse getCompanyResponse =
                            this.GetCompany(
                                new Request() { Context = context },
                                defaultCompany);

                    if (!getCompanyResponse.Success)
                    {
                        return new LoginResponse(
                                string.Format("Get default Company failed: {0}", getCompanyResponse.Message));
                    }

                    // GetUser is called with null as its last argument.
                    GetUserResponse getUserResponse =
                            GetUser(
                                new Request() { Context = context },
                                defaultCompany,
                                null);

                    if (!getUserResponse.Success)
                    {
                        return new LoginResponse(
                                string.Format("Get User failed: {0}", getUserResponse.Message));
                    }

                    // The pay group is looked up by the PayGroupId of the user just loaded, so
                    // this depends on the GetUser call succeeding first.
                    GetPayGroupResponse getPayGroupResponse =
                            this.GetPayGroup(
                                new GetPayGroupRequest()
                                {
                                    Context = context,
                                    PayGroupId = getUserResponse.User.PayGroupId
                                },
                                defaultCompany);

                    if (!getPayGroupResponse.Success)
                    {
                        return new LoginResponse(
                                string.Format("Get user PayGroup failed: {0}", getPayGroupResponse.Message));
                    }

                    UserDefaults userDefaults = new UserDefaults();

                    // StringDictionary keys are case-insensitive, and its indexer returns null for
                    // a missing key. Add throws on a repeated key, so two rows with the same
                    // DefaultType end in the generic handler.
                    StringDictionary userDefaultsDictionary = new StringDictionary();

                    using (SqlCommand cm = da.CreateSqlCommand(Sql.GetUserDefaults))
                    {
                        cm.AddString("@UserID", 15, context.LoginUserId);

                        cm.AddString("@UserDefaultTypePrefix", 200, "WebSuite.");

                        using (SqlDataReader reader = cm.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // All of the user's rows whose type starts with the "WebSuite."
                                // prefix are loaded. The Approval and TimeExpense keys below
                                // therefore share this single query.
                                userDefaultsDictionary.Add(reader.GetString("DefaultType"), reader.GetString("DefaultValue"));
                            }
                        }
                    }

                    // DefaultCompany is the only value given an explicit fallback, an empty
                    // string. The others pass whatever the indexer returns, including null for a
                    // missing key, to the conversion helpers.
                    userDefaults.DefaultCompany = userDefaultsDictionary[$"WebSuite.{UserDefaultType.DefaultCompany}"] ?? string.Empty;
                    userDefaults.DefaultDisplayBy = StringExtensions.ToEnumOrDefault<DefaultDisplayBy>(userDefaultsDictionary[$"WebSuite.{UserDefaultType.DefaultDisplayBy}"]);
                    userDefaults.DefaultWebSuiteModule = StringExtensions.ToEnumOrDefault<WebSuiteModule>(userDefaultsDictionary[$"WebSuite.{UserDefaultType.DefaultWebSuiteModule}"]);

                    // Approval defaults use keys of the form "WebSuite.Approval." followed by the
                    // setting's type name. The TimeExpense group below follows the same pattern.
                    userDefaults.ApprovalDefaults.DefaultApproveBy = StringExtensions.ToEnumOrDefault<DataContracts.Approval.DefaultApproveBy>(userDefaultsDictionary[$"WebSuite.Approval.{UserDefaultTypeApproval.DefaultApproveBy}"]);
                    userDefaults.ApprovalDefaults.DefaultIncludeApprovalType = StringExtensions.ToEnumOrDefault<DataContracts.Approval.DefaultIncludeApprovalType>(userDefaultsDictionary[$"WebSuite.Approval.{UserDefaultTypeApproval.DefaultIncludeApprovalType}"]);
                    userDefaults.ApprovalDefaults.DefaultIncludeRejectionType = StringExtensions.ToEnumOrDefault<DataContracts.Approval.DefaultIncludeRejectionType>(userDefaultsDictionary[$"WebSuite.Approval.{UserDefaultTypeApproval.DefaultIncludeRejectionType}"]);
                    userDefaults.ApprovalDefaults.DefaultIncludeTransactionType = StringExtensions.ToEnumOrDefault<DataContracts.Approval.DefaultIncludeTransactionType>(userDefaultsDictionary[$"WebSuite.Approval.{UserDefaultTypeApproval.DefaultIncludeTransactionType}"]);
                    userDefaults.ApprovalDefaults.DefaultView = StringExtensions.ToEnumOrDefault<DataContracts.Approval.DefaultView>(userDefaultsDictionary[$"WebSuite.Approval.{UserDefaultTypeApproval.DefaultView}"]);
                    userDefaults.ApprovalDefaults.DefaultViewHierarchyBy = StringExtensions.ToEnumOrDefault<DataContracts.Approval.HierarchyType>(userDefaultsDictionary[$"WebSuite.Approval.{UserDefaultTypeApproval.DefaultViewHierarchyBy}"]);
                    userDefaults.ApprovalDefaults.DefaultViewRejectionBy = StringExtensions.ToEnumOrDefault<DataContracts.Approval.DefaultViewRejectionBy>(userDefaultsDictionary[$"WebSuite.Approval.{UserDefaultTypeApproval.DefaultViewRejectionBy}"]);
                    userDefaults.ApprovalDefaults.DisplayOriginating = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.Approval.{UserDefaultTypeApproval.DisplayOriginating}"]);
                    userDefaults.ApprovalDefaults.DisplayVendorInvoiceNumber = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.Approval.{UserDefaultTypeApproval.DisplayVendorInvoiceNumber}"]);

                    userDefaults.TimeExpenseDefaults.DefaultStartOfWeek = StringExtensions.ToEnumOrDefault<DataContracts.StartOfWeek>(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.DefaultStartOfWeek}"]);
                    userDefaults.TimeExpenseDefaults.DefaultSubmitShowBillingDescription = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.DefaultSubmitShowBillingDescription}"]);
                    userDefaults.TimeExpenseDefaults.DefaultView = StringExtensions.ToEnumOrDefault<DataContracts.TimeExpense.DefaultView>(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.DefaultView}"]);

                    // These are the per-field save-and-new flags, each read from its own key.
                    userDefaults.TimeExpenseDefaults.SaveAndNewBillingDescription = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewBillingDescription}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewCreditCard = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewCreditCard}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewCurrency = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewCurrency}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewPayCode = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewPayCode}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewProject = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewProject}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewPurchaseTax = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewPurchaseTax}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewSubCostCategory = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewSubCostCategory}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewTask = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewTask}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewTransactionDescription = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewTransactionDescription}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency1 = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedCurrency1}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedCurrency2 = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedCurrency2}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate1 = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedDate1}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedDate2 = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedDate2}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString1 = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedString1}"]);
                    userDefaults.TimeExpenseDefaults.SaveAndNewUserDefinedString2 = StringExtensions.ToBooleanOrDefault(userDefaultsDictionary[$"WebSuite.TimeExpense.{UserDefaultTypeTimeExpense.SaveAndNewUserDefinedString2}"]);

                    // Apart from the password requirements read earlier, every value here comes
                    // from the static app settings, not from the database.
                    SystemSettings systemSettings = new SystemSettings()
                    {
                        AllowAttachmentTypes = DataAccess.AppSettings.AllowAttachmentTypes,
                        AttachmentTypeList = DataAccess.AppSettings.AttachmentTypeList,
                        BlockedFileTypesOverride = DataAccess.AppSettings.BlockedFileTypesOverride,
                        DisableExpense = DataAccess.AppSettings.DisableExpense,
                        DisableTime = DataAccess.AppSettings.DisableTime,
                        MaxAttachmentSize = DataAccess.AppSettings.MaxAttachmentSize,
                        PasswordRequirements = passwordRequirements,
                        StandardSalesOrderComments = DataAccess.AppSettings.StandardSalesOrderComments
                    };

                    // Success path: the default company's details, user, pay group, settings,
                    // every usable company and the parsed defaults go back together.
                    return new LoginResponse(getCompanyResponse.Company, getUserResponse.User, getPayGroupResponse.PayGroup, systemSettings, companies, userDefaults);
                }
            }
            catch (LoginFailedException ex)
            {
                // Only the InvalidCredentials reason counts as a wrong password against this
                // address's lockout. Other reasons are logged and returned without touching it.
                if (ex.Reason == LoginFailedReason.InvalidCredentials)
                {
                    Lockout.IncorrectPassword(HttpContext.Current.Request.UserHostAddress);
                }
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        $"Login failed: {ex}",
                        context.LoginUserId,
                        true);
                // The message carries only the reason's short label (LoginFailedException.ToString),
                // with no exception message or stack trace.
                return new LoginResponse(LoginStatus.InvalidCredentials,$"Login failed: {ex}");
            }
            catch (MustChangePasswordException)
            {
                // Unlike the check inside the try, this path returns no password requirements.
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "Must change password");
                return new LoginResponse(LoginStatus.MustChangePassword, "Must change password");
            }
            catch (SqlException ex)
            {
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        "SqlException",
                        ex,
                        context.LoginUserId,
                        true);
                // The client sees a message chosen by the SQL error number. The full exception
                // goes only to the log.
                return new LoginResponse(SqlErrors.GetMessage(ex.Number));
            }
            catch (Exception ex)
            {
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        "Login exception",
                        ex,
                        context.LoginUserId,
                        true);
                // The exception detail is logged, while the client gets a fixed message.
                return new LoginResponse("Unexpected Exception");
            }
            finally
            {
                // The "End" entry is written on every path out of the try, including each early
                // return.
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Abandoning the session drops the "SessionContext" entry along with everything else. Any
        /// exception is logged and swallowed, so the caller is never told of a failure.
        /// </summary>
        public void Logout()
        {
            Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "Start");

            try
            {
                HttpContext.Current.Session.Abandon();
            }
            catch (Exception ex)
            {
                Log.Warn(System.Reflection.MethodBase.GetCurrentMethod(), "Exception", ex, null, true);
            }
            finally
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "End");
            }
        }

        /// <summary>
        /// Stores the caller's decrypted SessionContext in the session, but only when that context
        /// can open a database connection. The method returns nothing, so a failure shows up only
        /// in the log and in the state of the session.
        /// </summary>
        public void PrepareReport(Request prepareReportRequest)
        {
            Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "Start");

            if (prepareReportRequest == null)
            {
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        $"PrepareReportRequest is null\r\n{OperationContext.Current.RequestContext.RequestMessage}",
                        null,
                        true);
                return;
            }

            // The same Context value is used twice: decrypted here as a SessionContext to store,
            // and passed as a whole request to GetDataAccessContext to test the connection.
            SessionContext context = Encryption.Decrypt<SessionContext>(prepareReportRequest.Context);
            // An undecryptable context returns early, leaving any existing session entry in place.
            if (context == null)
            {
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        $"SessionContext is null\r\n{OperationContext.Current.RequestContext.RequestMessage}",
                        null,
                        true);
                return;
            }

            // Declared outside the try so the catch blocks can log its LoginUserId. Every path
            // where building it fails has already returned.
            DataAccessContext reportPrepareContext;
            try
            {
                reportPrepareContext = GetDataAccessContext(prepareReportRequest);
            }
            catch (Exception ex)
            {
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        $"Context error: {ex.Message}\r\n{OperationContext.Current.RequestContext.RequestMessage}",
                        null,
                        true);
                return;
            }

            try
            {
                // No database is named here, unlike the system database used in Login.
                using (DataAccess da = new DataAccess(reportPrepareContext, null))
                {
                    // The session entry is set when connected and removed when not. Both outcomes
                    // replace whatever a previous call left.
                    if (da.Connected)
                    {
                        HttpContext.Current.Session["SessionContext"] = context;
                    }
                    else
                    {
                        HttpContext.Current.Session.Remove("SessionContext");
                    }
                }
            }
            catch (LoginFailedException)
            {
                // In this and the two handlers below, the session entry is neither set nor
                // removed. An earlier stored context survives a failed preparation.
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        "Database connection failed",
                        reportPrepareContext.LoginUserId,
                        true);
            }
            catch (SqlException ex)
            {
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        "SqlException",
                        ex,
                        reportPrepareContext.LoginUserId,
                        true);
            }
            catch (Exception ex)
            {
                Log.Warn(
                        System.Reflection.MethodBase.GetCurrentMethod(),
                        "Exception",
                        ex,
                        reportPrepareContext.LoginUserId,
                        true);
            }
            finally
            {
                // Runs after the early returns inside the try and after every handler, so each
                // call that reaches the try logs "End".
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod(), "End");
            }
        }
    }
}
