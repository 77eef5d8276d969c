/*
 * Builds the credentials and target database for data access from a sign-in request, a stored
 * session, or an already authenticated login id. The request and session constructors gather every
 * missing field into one ArgumentException. When the incoming LoginUserId is the
 * "{WindowsIdentity}" marker, they take the caller-supplied Windows login id instead and keep no
 * password. Properties can't be set from outside; only PasswordChanged alters them after
 * construction.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    public class DataAccessContext
    {
        public DataAccessContext(LoginRequest loginRequest, string loginUserIdFromWindowsIdentity)
        {
            if (loginRequest == null)
            {
                throw new ArgumentNullException("loginRequest");
            }

            Collection<string> errors = new Collection<string>();
            // With the marker, user id and password are not checked; the separately passed Windows
            // login id must be non-blank instead.
            UsingWindowsIdentity = loginRequest.LoginUserId == "{WindowsIdentity}";

            if (UsingWindowsIdentity)
            {
                if (String.IsNullOrWhiteSpace(loginUserIdFromWindowsIdentity))
                {
                    errors.Add("Missing WindowsIdentityLoginUserId");
                }
            }
            else
            {
                if (String.IsNullOrWhiteSpace(loginRequest.LoginUserId))
                {
                    errors.Add("Missing LoginUserId");
                }

                if (String.IsNullOrWhiteSpace(loginRequest.Password))
                {
                    errors.Add("Missing LoginPassword");
                }
            }

            // All problems are reported together; for example, blank id and password throw
            // "Missing LoginUserId, Missing LoginPassword".
            if (errors.Count > 0)
            {
                throw new ArgumentException(String.Join(", ", errors));
            }

            // A sign-in request names no company, so Database starts empty.
            Database = String.Empty;
            LoginPassword = !UsingWindowsIdentity ? loginRequest.Password : null;
            LoginUserId = !UsingWindowsIdentity ? loginRequest.LoginUserId : loginUserIdFromWindowsIdentity;
            NewLoginPassword = !UsingWindowsIdentity ? loginRequest.NewPassword : null;
            // At sign-in UserId equals the resolved login id; the session constructor takes it
            // from the session instead.
            UserId = LoginUserId;
        }

        public DataAccessContext(SessionContext sessionContext, string windowsIdentityLoginUserId)
        {
            if (sessionContext == null)
            {
                throw new ArgumentNullException("sessionContext");
            }

            Collection<string> errors = new Collection<string>();
            // Same marker rule as sign-in, but CompanyId and UserId are required in either case.
            UsingWindowsIdentity = sessionContext.LoginUserId == "{WindowsIdentity}";

            if (String.IsNullOrWhiteSpace(sessionContext.CompanyId))
            {
                errors.Add("Missing CompanyId");
            }

            if (UsingWindowsIdentity)
            {
                if (String.IsNullOrWhiteSpace(windowsIdentityLoginUserId))
                {
                    errors.Add("Missing WindowsIdentityLoginUserId");
                }
            }
            else
            {
                if (String.IsNullOrWhiteSpace(sessionContext.LoginUserId))
                {
                    errors.Add("Missing LoginUserId");
                }

                if (String.IsNullOrWhiteSpace(sessionContext.LoginPassword))
                {
                    errors.Add("Missing LoginPassword");
                }
            }

            if (String.IsNullOrWhiteSpace(sessionContext.UserId))
            {
                errors.Add("Missing UserId");
            }

            if (errors.Count > 0)
            {
                throw new ArgumentException(String.Join(", ", errors));
            }

            // The session's company becomes the database name, which CompanyId also returns;
            // NewLoginPassword stays null here.
            Database = sessionContext.CompanyId;
            LoginPassword = !UsingWindowsIdentity ? sessionContext.LoginPassword : null;
            LoginUserId = !UsingWindowsIdentity ? sessionContext.LoginUserId : windowsIdentityLoginUserId;
            UserId = sessionContext.UserId;
        }

        /// <summary>
        /// A Web API request's context: the user was signed in by token or Windows identity, so no
        /// password is kept; the company, if any, selects the database.
        /// </summary>
        public DataAccessContext(string loginUserId, string companyId, string userId)
        {
            if (String.IsNullOrWhiteSpace(loginUserId))
            {
                throw new ArgumentException("Missing LoginUserId");
            }

            Database = companyId ?? String.Empty;
            LoginUserId = loginUserId;
            // A blank userId falls back to the login id: ("u1", null, " ") gives UserId "u1" and
            // Database "". LoginPassword stays null and UsingWindowsIdentity false.
            UserId = String.IsNullOrWhiteSpace(userId) ? loginUserId : userId;
        }

        /// <summary>
        /// No company: Database is empty and UserId equals loginUserId.
        /// </summary>
        public DataAccessContext(string loginUserId)
            : this(loginUserId, null, loginUserId)
        {
        }

        public string CompanyId => Database;

        public string Database { get; private set; }
        public string LoginPassword { get; private set; }
        public string LoginUserId { get; private set; }
        public string NewLoginPassword { get; private set; }
        public string UserId { get; private set; }
        public bool UsingWindowsIdentity { get; private set; }

        /// <summary>
        /// Moves a non-blank NewLoginPassword into LoginPassword and clears it, so a second call
        /// changes nothing; with no new password both stay as they are.
        /// </summary>
        public void PasswordChanged()
        {
            if (!String.IsNullOrWhiteSpace(NewLoginPassword))
            {
                LoginPassword = NewLoginPassword;
                NewLoginPassword = null;
            }
        }
    }
}
