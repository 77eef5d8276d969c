/*
 * Wraps a service user record as a client-side user and adds local state to it. Most properties
 * read straight through to the wrapped record. The three transaction flags are copied at
 * construction, so later changes stay on this object. Equality and hashing use a key built from
 * company id and user id. Implicit conversions let callers pass either form, and converting back
 * hands out the same wrapped record.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class User : IEquatable<User>
    {
        /// <summary>
        /// Computed once in the constructor and used by both Equals and GetHashCode, so two
        /// wrappers with the same company and user id compare equal even if their other data
        /// differs.
        /// </summary>
        private readonly string userKey;
        private DataContracts.User userField;
        private bool hasRejectedTransactionsField;
        private bool hasStatementTransactionsField;
        private bool hasUnsubmittedTransactionsField;

        public User(DataContracts.User user)
        {
            // Unlike the implicit conversion, which maps null to null, direct construction rejects
            // a null record.
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            userField = user;
            userKey = this.GetKey(user.CompanyId, user.UserId);

            // Pay code rates, projects and tasks start empty and nothing in this class fills them;
            // ProjectsRetrieved likewise starts false.
            PayCodeRates = new Collection<DataContracts.PayCodeRates>();
            Projects = new Collection<Project>();
            Tasks = new Collection<Task>();
            CreditCards = new Collection<CreditCard>();

            // These are copies, so the setters below change only this wrapper and not the record
            // returned by the implicit conversion back.
            hasRejectedTransactionsField = user.HasRejectedTransactions;
            hasStatementTransactionsField = user.HasStatementTransactions;
            hasUnsubmittedTransactionsField = user.HasUnsubmittedTransactions;

            // Each contract card is added to a collection of client CreditCard, so this relies on
            // a conversion from the contract type; a null CreditCards collection on the record
            // would throw here.
            foreach (DataContracts.CreditCard creditCard in user.CreditCards)
            {
                CreditCards.Add(creditCard);
            }
        }

        #region Properties (35) 

        public string CompanyId
        {
            get
            {
                return userField.CompanyId;
            }
        }

        public Collection<CreditCard> CreditCards { get; private set; }

        public DateTime CurrentPeriodBegin
        {
            get
            {
                return userField.CurrentPeriodBegin;
            }
        }

        public DateTime CurrentPeriodEnd
        {
            get
            {
                return userField.CurrentPeriodEnd;
            }
        }

        public string DefaultExpensePayCode
        {
            get
            {
                // Picks the first expense pay code flagged as default, e.g. codes A (not default),
                // B (default), C (default) yield "B"; with no default the result is an empty
                // string.
                DataContracts.PayCode defaultExpensePayCode = ExpensePayCodes.FirstOrDefault(pc => pc.DefaultPayCode);
                return (defaultExpensePayCode == null) ? String.Empty : defaultExpensePayCode.PayCodeId;
            }
        }

        public short DefaultExpenseSubCostCategory
        {
            get
            {
                return userField.DefaultExpenseSubCostCategory;
            }
        }

        public string DefaultTimePayCode
        {
            get
            {
                // Same rule as DefaultExpensePayCode, applied to the time pay codes and written
                // with null-propagation.
                return TimePayCodes.FirstOrDefault(pc => pc.DefaultPayCode)?.PayCodeId ?? string.Empty;
            }
        }

        public short DefaultTimeSubCostCategory
        {
            get
            {
                return userField.DefaultTimeSubCostCategory;
            }
        }

        public bool ExpenseAllowed
        {
            get
            {
                return userField.ExpenseAllowed;
            }
        }

        public bool ExpenseAmountsEditable
        {
            get
            {
                return userField.ExpenseAmountsEditable;
            }
        }

        public DataContracts.CostCategory ExpenseCostCategory
        {
            get
            {
                return userField.ExpenseCostCategory;
            }
        }

        public Collection<DataContracts.PayCode> ExpensePayCodes
        {
            get
            {
                return userField.ExpensePayCodes;
            }
        }

        public IOrderedEnumerable<DataContracts.SubCostCategory> ExpenseSubCostCategories
        {
            get
            {
                // Rebuilt on every access from the current company's sub cost categories rather
                // than stored, keeping those whose category matches this user's expense category,
                // ordered ascending by Sequence (e.g. 3, 1, 2 becomes 1, 2, 3); it needs
                // App.Data.CurrentCompany to be set.
                return App.Data.CurrentCompany.SubCostCategories.Where(subCostCategory => subCostCategory.CostCategory == ExpenseCostCategory).OrderBy(subCostCategory => subCostCategory.Sequence);
            }
        }

        public bool HasMultipleCompanyAccess
        {
            get
            {
                return userField.HasMultipleCompanyAccess;
            }
        }

        public bool HasRejectedTransactions
        {
            get
            {
                return this.hasRejectedTransactionsField;
            }
            set
            {
                // Writes only when the value differs; no notification is raised either way, and
                // the wrapped record keeps its original value.
                if (value != this.HasRejectedTransactions)
                {
                    this.hasRejectedTransactionsField = value;
                }
            }
        }

        public bool HasStatementTransactions
        {
            get
            {
                return this.hasStatementTransactionsField;
            }
            set
            {
                if (value != this.HasStatementTransactions)
                {
                    this.hasStatementTransactionsField = value;
                }
            }
        }

        public bool HasUnsubmittedTransactions
        {
            get
            {
                return this.hasUnsubmittedTransactionsField;
            }
            set
            {
                if (value != this.HasUnsubmittedTransactions)
                {
                    this.hasUnsubmittedTransactionsField = value;
                }
            }
        }

        public bool NegativeExpenseAllowed
        {
            get
            {
                return userField.NegativeExpenseAllowed;
            }
        }

        public bool NegativeTimeAllowed
        {
            get
            {
                return userField.NegativeTimeAllowed;
            }
        }

        public Collection<DataContracts.PayCodeRates> PayCodeRates { get; private set; }

        public string PayGroupId
        {
            get
            {
                return userField.PayGroupId;
            }
        }

        public Collection<Project> Projects { get; private set; }

        public bool ProjectsRetrieved { get; set; }

        public Collection<string> PurchaseTaxes
        {
            get
            {
                return userField.PurchaseTaxes;
            }
        }

        public string RateTypeId
        {
            get
            {
                return userField.RateTypeId;
            }
        }

        public Collection<Task> Tasks { get; private set; }

        public bool TimeCostAmountsViewable
        {
            get
            {
                return userField.TimeCostAmountsViewable;
            }
        }

        public DataContracts.CostCategory TimeCostCategory
        {
            get
            {
                return userField.TimeCostCategory;
            }
        }

        public bool TimeBillingAmountsEditable
        {
            get
            {
                return userField.TimeBillingAmountsEditable;
            }
        }

        public bool TimeCostAmountsEditable
        {
            get
            {
                return userField.TimeCostAmountsEditable;
            }
        }

        public bool TimeExpenseBillingAmountsViewable
        {
            get
            {
                return userField.TimeExpenseBillingAmountsViewable;
            }
        }

        public Collection<DataContracts.PayCode> TimePayCodes
        {
            get
            {
                return userField.TimePayCodes;
            }
        }

        public IOrderedEnumerable<DataContracts.SubCostCategory> TimeSubCostCategories
        {
            get
            {
                // Same filtering and ordering as ExpenseSubCostCategories, but matched against the
                // time cost category.
                return App.Data.CurrentCompany.SubCostCategories.Where(subCostCategory => subCostCategory.CostCategory == TimeCostCategory).OrderBy(subCostCategory => subCostCategory.Sequence);
            }
        }

        public string UserId
        {
            get
            {
                return userField.UserId;
            }
        }

        public string UserName
        {
            get
            {
                return userField.UserName;
            }
        }

        #endregion Properties 

        #region Operators (4) 

        /// <summary>
        /// A null record converts to null instead of throwing. Each conversion creates a new
        /// wrapper, so repeated conversions give distinct instances that still compare equal by
        /// key.
        /// </summary>
        public static implicit operator User(DataContracts.User user)
        {
            if (user == null)
            {
                return null;
            }
            return new User(user);
        }

        /// <summary>
        /// Returns the wrapped record itself, whose transaction flags keep their construction-time
        /// values even after the setters here have changed them.
        /// </summary>
        public static implicit operator DataContracts.User(User user)
        {
            if (user == null)
            {
                return null;
            }
            return user.userField;
        }

        public static bool operator ==(User user1, User user2)
        {
            // Object.Equals treats two nulls as equal and one null as unequal, and otherwise calls
            // the overridden Equals(object).
            return Object.Equals(user1, user2);
        }

        public static bool operator !=(User user1, User user2)
        {
            return !(user1 == user2);
        }

        #endregion Operators 

        #region Methods (4) 

        // Public Methods (4) 

        public bool Equals(User other)
        {
            // ReferenceEquals avoids calling the overloaded == operator, which would route back
            // into Equals.
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            if (Object.ReferenceEquals(other, this))
            {
                return true;
            }

            // Only the company and user key matters; names, pay codes and flags are ignored.
            return this.userKey == other.userKey;
        }

        public override bool Equals(object obj)
        {
            // A non-User argument becomes null through the as cast and so compares unequal.
            return Equals(obj as User);
        }

        public override int GetHashCode()
        {
            // Hashes the same key that Equals compares, so equal users land in the same hash
            // bucket.
            return userKey.GetHashCode();
        }

        public override string ToString()
        {
            // Shows only the user id, so users from different companies with the same id look
            // identical here.
            return this.userField.UserId;
        }

        #endregion Methods 
    }
}
