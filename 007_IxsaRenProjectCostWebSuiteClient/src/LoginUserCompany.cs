/*
 * Wraps a DataContracts.LoginUserCompany for client code, passing its company identity and
 * approval flags through read-only getters and adding a client-side collection of users to
 * emulate. Equality, == and the hash code depend only on a key built once from CompanyId, so two
 * wrappers for the same company are equal whatever their other flags or emulate lists hold.
 * Implicit conversions map between contract and wrapper, turning null into null.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client
{
    using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
    using System;
    using System.Collections.ObjectModel;

    public class LoginUserCompany : IEquatable<LoginUserCompany>
    {
        private readonly string loginUserCompanyKey;
        
        private DataContracts.LoginUserCompany loginUserCompanyField;
        
        public LoginUserCompany(DataContracts.LoginUserCompany loginUserCompany)
        {
            if (loginUserCompany == null)
            {
                throw new ArgumentNullException("loginUserCompany");
            }
            this.loginUserCompanyField = loginUserCompany;
            // The key is fixed here and is not rebuilt if the contract's CompanyId changes
            // afterwards.
            this.loginUserCompanyKey = this.GetKey(loginUserCompany.CompanyId);
            // Starts empty with the retrieved flag false; since the setter is private, outside
            // code can only fill this same collection in place.
            this.EmulateUsers = new Collection<EmulateUser>();
            this.EmulateUsersRetrieved = false;
        }

        public bool ApprovalAllowed
        {
            get { return this.loginUserCompanyField.ApprovalAllowed; }
        }
        
        public bool ApprovalInvoiceAllowed
        {
            get { return this.loginUserCompanyField.ApprovalInvoiceAllowed; }
        }
        
        public bool ApprovalTimeAmountsEditable
        {
            get { return this.loginUserCompanyField.ApprovalTimeAmountsEditable; }
        }
        
        public bool ApprovalTimeBillingAmountsViewable
        {
            get { return this.loginUserCompanyField.ApprovalTimeBillingAmountsViewable; }
        }
        
        public bool ApprovalTimeCostAmountsViewable
        {
            get { return this.loginUserCompanyField.ApprovalTimeCostAmountsViewable; }
        }

        public string CompanyId
        {
            get { return this.loginUserCompanyField.CompanyId; }
        }

        public string CompanyName
        {
            get { return this.loginUserCompanyField.CompanyName; }
        }
        
        public Collection<EmulateUser> EmulateUsers { get; private set; }

        /// <summary>
        /// Publicly settable, unlike EmulateUsers; nothing in this class changes it after
        /// construction.
        /// </summary>
        public bool EmulateUsersRetrieved { get; set; }

        /// <summary>
        /// Comes from the contract and does not depend on how many entries EmulateUsers currently
        /// holds.
        /// </summary>
        public bool HasEmulateUsers
        {
            get { return this.loginUserCompanyField.HasEmulateUsers; }
        }

        public static implicit operator LoginUserCompany(DataContracts.LoginUserCompany loginUserCompany)
        {
            if (loginUserCompany == null)
            {
                return null;
            }
            // Each conversion builds a new wrapper, so EmulateUsers entries and the retrieved flag
            // held by an earlier wrapper of the same contract are not carried over.
            return new LoginUserCompany(loginUserCompany);
        }

        public static implicit operator DataContracts.LoginUserCompany(LoginUserCompany loginUserCompany)
        {
            if (loginUserCompany == null)
            {
                return null;
            }
            // Hands back the wrapped contract object itself rather than a copy.
            return loginUserCompany.loginUserCompanyField;
        }

        public static bool operator ==(LoginUserCompany loginUserCompany1, LoginUserCompany loginUserCompany2)
        {
            return object.Equals(loginUserCompany1, loginUserCompany2);
        }

        public static bool operator !=(LoginUserCompany loginUserCompany1, LoginUserCompany loginUserCompany2)
        {
            return (!(loginUserCompany1 == loginUserCompany2));
        }
        
        public bool Equals(LoginUserCompany other)
        {
            // Uses the overloaded ==, where object.Equals settles the null case before it would
            // call back into this method.
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(other, this))
            {
                return true;
            }

            return this.loginUserCompanyKey == other.loginUserCompanyKey;
        }

        public sealed override bool Equals(object obj)
        {
            return this.Equals(obj as LoginUserCompany);
        }

        public override int GetHashCode()
        {
            return this.loginUserCompanyKey.GetHashCode();
        }
    }
}
