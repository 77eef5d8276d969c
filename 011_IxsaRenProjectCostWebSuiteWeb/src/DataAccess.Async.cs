/*
 * Async entry points over the synchronous DataAccess: each wraps blocking database work in
 * Task.Run so it runs on a pool thread. Sign-in and per-request creation both fill
 * LoginUser.Companies through ReadCompanies, which queries the system database on a second,
 * short-lived DataAccess. The per-request form then picks CurrentCompany and checks that the
 * request's company and user are allowed. A failure in either form disposes the new instance
 * before the exception reaches the caller.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    /// <summary>
    /// The Web API's way in: the connection is opened off the request thread, and the user's
    /// companies (the rules of the service's Login) are read with the user.
    /// </summary>
    internal partial class DataAccess
    {
        /// <summary>The context's company among the user's companies (null without a company).</summary>
        internal LoginUserCompany CurrentCompany { get; private set; }

        /// <summary>A connection to the system database.</summary>
        internal static Task<DataAccess> CreateAsync()
        {
            // The caller owns the returned instance and must dispose it.
            return Task.Run(() => new DataAccess());
        }

        /// <summary>Signs a user in by id and password, or by Windows identity without one.</summary>
        internal static Task<DataAccess> CreateAsync(string loginUserId, string password, bool usingWindowsIdentity)
        {
            return Task.Run(() =>
            {
                var dataAccess = new DataAccess();
                try
                {
                    // An unknown id (null user) and a wrong password raise the same
                    // InvalidCredentials failure, so the caller cannot tell them apart. With a
                    // Windows identity the password is not checked at all; finding the user is
                    // enough.
                    dataAccess.LoginUser = dataAccess.GetLoginUser(loginUserId);
                    if (dataAccess.LoginUser == null || (!usingWindowsIdentity && !dataAccess.ValidatePassword(password)))
                    {
                        throw new LoginFailedException(LoginFailedReason.InvalidCredentials, $"Login failed for {loginUserId}");
                    }

                    // The companies are read under a context that holds only the signed-in user's
                    // id, so the registration checks in ReadCompanies run with that context.
                    dataAccess.ReadCompanies(new DataAccessContext(dataAccess.LoginUser.UserId));
                    return dataAccess;
                }
                catch
                {
                    // This covers the login failure thrown just above, so no undisposed instance
                    // is left behind when none is returned; 'throw;' keeps the original stack
                    // trace.
                    dataAccess.Dispose();
                    throw;
                }
            });
        }

        /// <summary>
        /// A connection for a signed-in user's request. With authorization the request's company
        /// must be one of the user's companies and its user the signed-in one or one they may act for.
        /// </summary>
        internal static Task<DataAccess> CreateAsync(DataAccessContext context, bool authorization = true)
        {
            return Task.Run(() =>
            {
                var dataAccess = new DataAccess(context);
                try
                {
                    dataAccess.ReadCompanies(context);
                    // Matching ignores case, e.g. a context company 'co01' finds 'CO01'.
                    // CurrentCompany is set even without authorization. It stays null when the
                    // context has no company or names one the user does not have.
                    dataAccess.CurrentCompany = dataAccess.LoginUser.Companies.FirstOrDefault(c => c.CompanyId.Equals(context.CompanyId, StringComparison.OrdinalIgnoreCase));
                    // A blank company skips both checks, so such a request passes with
                    // CurrentCompany null; authorization false skips them as well.
                    if (authorization && !string.IsNullOrWhiteSpace(context.CompanyId))
                    {
                        if (dataAccess.CurrentCompany == null)
                        {
                            throw new InvalidCompanyException(context.CompanyId);
                        }

                        // The user check runs only once the company is known to be valid.
                        // Signed-in users may always act as themselves; any other user costs a
                        // query of the emulate users list through MayActFor.
                        if (!context.UserId.Equals(dataAccess.LoginUser.UserId, StringComparison.OrdinalIgnoreCase) && !dataAccess.MayActFor(context))
                        {
                            throw new InvalidUserException(context.UserId);
                        }
                    }

                    return dataAccess;
                }
                catch
                {
                    dataAccess.Dispose();
                    throw;
                }
            });
        }

        internal static Task<V2.PasswordRequirements> GetPasswordRequirementsAsync()
        {
            return Task.Run(() =>
            {
                // Uses an instance of its own that is disposed before the task completes; the V2
                // contract is built from the four requirement values.
                using (var dataAccess = new DataAccess())
                {
                    var requirements = dataAccess.GetPasswordRequirements();
                    return new V2.PasswordRequirements(requirements.MinimumLength, requirements.MinimumNumeric, requirements.MinimumPunctuation, requirements.RequireMixedCase);
                }
            });
        }

        /// <summary>
        /// These wrappers run the synchronous member on a pool thread against this same instance,
        /// so the instance must not be disposed until the returned task has completed.
        /// </summary>
        internal Task<bool> CheckPasswordComplexityAsync(string newPassword) => Task.Run(() => CheckPasswordComplexity(newPassword));

        internal Task UpdateLastLoginDateAsync(string loginUserId) => Task.Run(() => UpdateLastLoginDate(loginUserId));

        internal Task UpdateUserDefaultsAsync() => Task.Run(() => UpdateUserDefaults());

        internal Task<bool> ValidatePasswordAsync(string password) => Task.Run(() => ValidatePassword(password));

        /// <summary>
        /// The companies the user may use: registered ones whose product is 18.1.1 or later and
        /// that expect web suite 18.1.2 or earlier, approval rights only with the Enterprise Suite
        /// module (the rules of ProjectCostService.Login).
        /// </summary>
        private void ReadCompanies(DataAccessContext context)
        {
            // The list always comes from the system database through a separate instance, whatever
            // database this instance uses. Rows are appended to LoginUser.Companies, so LoginUser
            // must already be set.
            using (var systemDataAccess = new DataAccess())
            using (var command = systemDataAccess.CreateSqlCommand(Sql.GetUserCompanies))
            {
                // The user id is sent 15 characters wide and the two default-type keys 200 wide;
                // each key is 'WebSuite.' followed by the UserDefaultType value.
                command.AddString("@UserID", 15, LoginUser.UserId);
                command.AddString("@UserDefaultType_DefaultCompany", 200, string.Concat("WebSuite.", UserDefaultType.DefaultCompany));
                command.AddString("@UserDefaultType_LastCompanyUsed", 200, string.Concat("WebSuite.", UserDefaultType.LastCompanyUsed));
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Both columns are parsed with System.Version, so a malformed value in
                        // either one throws and ends the whole read, not just this row.
                        var productVersion = new Version(reader.GetString("ProductVersion"));
                        var expectedWebSuiteVersion = new Version(reader.GetString("ExpectedWebSuiteVersion"));
                        var registration = new Registration(context, reader.GetString("CompanyID"));
                        // A company is skipped when it is unregistered, when its product is older
                        // than 18.1.1, or when it expects a web suite newer than 18.1.2. For
                        // example, product 18.1.0 is skipped, product 18.2 expecting 18.1.2 is
                        // kept, and one expecting 18.1.3 is skipped.
                        if (!registration.IsRegistered || productVersion < Version.Parse("18.1.1") || Version.Parse("18.1.2") < expectedWebSuiteVersion)
                        {
                            continue;
                        }

                        // Without the Enterprise Suite module the five approval flags are forced
                        // false, whatever the row says; the other flags come straight from the
                        // row.
                        var enterprise = registration.EnterpriseSuiteModuleRegistered;
                        // SrsReportManagerUrl becomes null unless the column holds an absolute
                        // URI, so an empty or relative value does not fail the row.
                        LoginUser.Companies.Add(new LoginUserCompany
                        {
                            ApprovalAllowed = enterprise && reader.GetBoolean("ApprovalAllowed"),
                            ApprovalInvoiceAllowed = enterprise && reader.GetBoolean("ApprovalInvoiceAllowed"),
                            ApprovalTimeAmountsEditable = enterprise && reader.GetBoolean("ApprovalTimeAmountsEditable"),
                            ApprovalTimeBillingAmountsViewable = enterprise && reader.GetBoolean("ApprovalTimeBillingAmountsViewable"),
                            ApprovalTimeCostAmountsViewable = enterprise && reader.GetBoolean("ApprovalTimeCostAmountsViewable"),
                            CompanyId = reader.GetString("CompanyID"),
                            CompanyName = reader.GetString("CompanyName"),
                            HasEmulateUsers = reader.GetBoolean("HasEmulateUsers"),
                            HasProjectSecurityFunction = reader.GetBoolean("HasProjectSecurityFunction"),
                            HasUserSecurityFunction = reader.GetBoolean("HasUserSecurityFunction"),
                            IsDefaultCompany = reader.GetBoolean("DefaultCompany"),
                            ProjectSecurityEnabled = reader.GetBoolean("ProjectSecurityEnabled"),
                            ReasonCodeRequired = reader.GetBoolean("ReasonCodeRequired"),
                            SrsReportManagerUrl = Uri.TryCreate(reader.GetString("SrsReportManagerUrl"), UriKind.Absolute, out var url) ? url : null,
                            SubmissionsEnabled = reader.GetBoolean("SubmissionsEnabled"),
                            UserDefinedCurrency1Label = reader.GetString("UserDefinedCurrency1Label"),
                            UserDefinedCurrency2Label = reader.GetString("UserDefinedCurrency2Label"),
                            UserDefinedDate1Label = reader.GetString("UserDefinedDate1Label"),
                            UserDefinedDate2Label = reader.GetString("UserDefinedDate2Label"),
                            UserDefinedString1Label = reader.GetString("UserDefinedString1Label"),
                            UserDefinedString2Label = reader.GetString("UserDefinedString2Label"),
                        });
                    }
                }
            }
        }

        /// <summary>Whether the signed-in user may act for the context's user (the emulate users list).</summary>
        private bool MayActFor(DataAccessContext context)
        {
            // The registration is looked up for the context's company; its Enterprise Suite flag
            // is passed to the query as a parameter.
            var registration = new Registration(context, context.CompanyId);
            // The query runs on this instance's own connection, unlike ReadCompanies, which uses a
            // separate system-database instance.
            using (var command = CreateSqlCommand(TimeExpense.Sql.GetEmulateUsers))
            {
                command.AddString("@LoginUserID", 15, LoginUser.UserId);
                command.AddBoolean("@EnterpriseSuiteModuleRegistered", registration.EnterpriseSuiteModuleRegistered);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Ids from the database are trimmed and compared without regard to case,
                        // e.g. 'USR01   ' matches 'usr01'. The first match ends the scan.
                        if (reader.GetString("UserID").Trim().Equals(context.UserId, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }

            // Reached when no row matched, including when the list is empty.
            return false;
        }
    }
}
