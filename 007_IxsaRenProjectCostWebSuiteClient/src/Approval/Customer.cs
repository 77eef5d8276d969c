/*
 * Wraps one approval customer data contract for binding and keeps a filtered, change-notifying
 * view of its transactions. Transactions holds every transaction, and the constructor hooks its
 * changes so that each added transaction's property changes reach this object.
 * SetActiveTransactions rebuilds ActiveTransactions from the filter arguments and ProjectFilter,
 * then updates the count, flags and cached approved state. That cached state feeds
 * HeaderIsChecked, and HeaderIsChecked's setter pushes approval down to the active transactions.
 * Equality and hashing use only the key built from the customer id.
 */
using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

// ReSharper disable once CheckNamespace
namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public class Customer : Observable, IEquatable<Customer>
    {
        #region Static Members

        /// <summary>
        /// Holds the single message used by UpdateHasErrors, so that AddError and RemoveError name
        /// the same error.
        /// </summary>
        private static class DataErrorMessages
        {
            public const string Error = "Error";
        }

        #endregion

        /// <summary>
        /// Set once in the constructor from the customer id; Equals and GetHashCode rely on it
        /// alone, so two wrappers of one customer compare equal.
        /// </summary>
        private readonly String customerKey;
        private IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Customer customerField;
        private int activeTransactionsCountField;
        private ApproveType approveTypeField;
        private bool dataRetrievedField;
        private DisplayBy displayByField;
        private bool hasActiveApprovableTransactionsField;
        private bool hasActiveTransactionsField;
        /// <summary>
        /// Cached summary of the active transactions' invoice-view states, recomputed only by
        /// UpdateActiveTransactionsApprovedState; HeaderIsChecked reads it and has no field of its
        /// own.
        /// </summary>
        private ApprovedState activeTransactionsApprovedState;

        public Customer(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Customer customer)
        {
            if (customer == null)
            {
                throw new ArgumentNullException("customer");
            }

            // Both collections start empty, so the CollectionChanged hook added at the end of the
            // constructor catches every transaction added later.
            Transactions = new ObservableCollection<Transaction>();
            ActiveTransactions = new SortableObservableCollection<Transaction>();

            DisplayBy = App.Data.DisplayBy;
            customerField = customer;
            customerKey = this.GetKey(customer.CustomerId);
            ProjectFilter = new ProjectFilter();
            Transactions.CollectionChanged += Transactions_CollectionChanged;
        }

        #region Properties

        public SortableObservableCollection<Transaction> ActiveTransactions { get; private set; }

        public Int32 ActiveTransactionsCount
        {
            get
            {
                return activeTransactionsCountField;
            }

            private set
            {
                if (value != ActiveTransactionsCount)
                {
                    activeTransactionsCountField = value;
                    OnPropertyChanged("ActiveTransactionsCount");
                }
            }
        }

        public ApproveType ApproveType
        {
            get
            {
                return approveTypeField;
            }

            // The new type is copied to every transaction, not just the active ones. The approved
            // state is recomputed afterwards, so HeaderIsChecked reflects the transactions after
            // the change.
            set
            {
                if (value != ApproveType)
                {
                    approveTypeField = value;

                    foreach (var transaction in Transactions)
                    {
                        transaction.ApproveType = ApproveType;
                    }

                    UpdateActiveTransactionsApprovedState();
                    OnPropertyChanged("ApproveType");
                }
            }
        }

        public String CustomerId
        {
            get { return customerField.CustomerId; }
        }

        public String CustomerLabel
        {
            get
            {
                // Shows the name only in Description mode with a non-blank name. For example, id
                // "C01" with name "Main Office" gives "Main Office" in Description mode and "C01"
                // in any other mode or when the name is blank.
                if (DisplayBy != DisplayBy.Description || String.IsNullOrWhiteSpace(CustomerName))
                {
                    return CustomerId;
                }

                return CustomerName;
            }
        }

        public String CustomerName
        {
            get { return customerField.CustomerName; }
        }

        public Int32 CustomerNumber
        {
            get { return customerField.CustomerNumber; }
        }

        public String CustomerToolTip
        {
            get
            {
                // The tooltip gives whichever value the label does not show. It is null when the
                // name is blank or equal to the id, because it would then add nothing.
                if (String.IsNullOrWhiteSpace(CustomerName) || CustomerName == CustomerId)
                {
                    return null;
                }
                
                if (DisplayBy == DisplayBy.Description)
                {
                    return CustomerId;
                }

                return CustomerName;
            }
        }

        public DisplayBy DisplayBy
        {
            get
            {
                return displayByField;
            }

            set
            {
                // Only the derived CustomerLabel and CustomerToolTip are announced, since both
                // depend on this value.
                if (value != DisplayBy)
                {
                    displayByField = value;
                    OnPropertyChanged("CustomerLabel");
                    OnPropertyChanged("CustomerToolTip");
                }
            }
        }

        public Boolean DataRetrieved
        {
            get
            {
                return dataRetrievedField;
            }

            set
            {
                if (value != DataRetrieved)
                {
                    dataRetrievedField = value;
                    // ReSharper disable once ExplicitCallerInfoArgument
                    OnPropertyChanged("DataRetrieved");
                }
            }
        }

        public Boolean HasActiveApprovableTransactions
        {
            get
            {
                return hasActiveApprovableTransactionsField;
            }

            private set
            {
                if (value != HasActiveApprovableTransactions)
                {
                    hasActiveApprovableTransactionsField = value;
                    OnPropertyChanged("HasActiveApprovableTransactions");
                }
            }
        }

        public Boolean HasActiveTransactions
        {
            get
            {
                return hasActiveTransactionsField;
            }

            private set
            {
                if (value != HasActiveTransactions)
                {
                    hasActiveTransactionsField = value;
                    OnPropertyChanged("HasActiveTransactions");
                }
            }
        }

        public Boolean? HeaderIsChecked
        {
            get
            {
                // Maps the cached three-way state onto a nullable check box value, so a header box
                // can show a mixed state.
                switch (activeTransactionsApprovedState)
                {
                    case ApprovedState.SomeApproved:
                        return CheckedState.Some;
                    case ApprovedState.AllApproved:
                        return CheckedState.All;
                    default:
                        return CheckedState.None;
                }
            }

            // true approves every active transaction; false and null both clear them, so a mixed
            // header click always unapproves.
            set
            {
                // The only thing we can do is set all the transaction to be approved, if need be.
                SetAllApproved(value == true);
                OnPropertyChanged("HeaderIsChecked", true);
            }
        }

        public Boolean IsFiltered
        {
            get
            {
                // Any value other than true counts as filtered, including null when only some
                // projects are checked. SetActiveTransactions raises its change.
                return ProjectFilter.HeaderIsChecked != true;
            }
        }

        public ProjectFilter ProjectFilter { get; private set; }

        public ObservableCollection<Transaction> Transactions { get; private set; }

        #endregion

        #region Operators

        /// <summary>
        /// Each conversion builds a new wrapper with empty transaction collections. Only equality,
        /// not identity, links it to earlier wrappers of the same customer.
        /// </summary>
        public static implicit operator Customer(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Customer customer)
        {
            return customer == null ? null : new Customer(customer);
        }

        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Customer(Customer customer)
        {
            // Unwraps to the contract instance passed to the constructor.
            return customer == null ? null : customer.customerField;
        }

        public static Boolean operator ==(Customer customer1, Customer customer2)
        {
            // Static Object.Equals handles nulls and then calls the sealed Equals(Object), which
            // leads to the key comparison.
            return Equals(customer1, customer2);
        }

        public static Boolean operator !=(Customer customer1, Customer customer2)
        {
            return !(customer1 == customer2);
        }

        #endregion

        #region Methods

        public Boolean Equals(Customer other)
        {
            // The cast forces a reference null check instead of this class's overloaded ==.
            if ((Object)other == null)
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            return customerKey == other.customerKey;
        }

        public sealed override Boolean Equals(Object obj)
        {
            return Equals(obj as Customer);
        }

        public override Int32 GetHashCode()
        {
            return customerKey.GetHashCode();
        }

        /// <summary>
        /// Rebuilds ActiveTransactions from scratch on every call and returns whether anything
        /// passed. The date range includes both ends; for a range of 1 to 31 March, a transaction
        /// on 31 March is kept.
        /// </summary>
        public Boolean SetActiveTransactions(Boolean includeTransactionTypeTime, Boolean includeTransactionTypeExpense, Boolean includeApproved, Boolean includeUnapproved, DateTime startDate, DateTime endDate)
        {
            var hasActiveTransactions = false;
            var hasActiveApprovableTransactions = false;

            ActiveTransactions.Clear();
            foreach (var transaction in Transactions)
            {
                // Determine if this transaction should be included or not.
                var include = true;

                if (include && transaction.TransactionType == TransactionType.Expense && !includeTransactionTypeExpense)
                {
                    include = false;
                }

                if (include && transaction.TransactionType == TransactionType.Time && !includeTransactionTypeTime)
                {
                    include = false;
                }

                if (include && (transaction.TransactionDate < startDate || transaction.TransactionDate > endDate))
                {
                    include = false;
                }

                // The two flags filter on InvoiceCanApprove. If both are false, every transaction
                // is dropped.
                if (include && !includeApproved && !transaction.InvoiceView.InvoiceCanApprove)
                {
                    include = false;
                }

                if (include && !includeUnapproved && transaction.InvoiceView.InvoiceCanApprove)
                {
                    include = false;
                }

                // The project filter applies only once it is initialized; before that, every
                // project passes.
                if (include && ProjectFilter.Initialized && !ProjectFilter.Include(transaction))
                {
                    include = false;
                }

                if (include)
                {
                    hasActiveTransactions = true;

                    if (transaction.InvoiceView.InvoiceCanApprove)
                    {
                        hasActiveApprovableTransactions = true;
                    }

                    ActiveTransactions.Add(transaction);
                }
            }

            // The flags, count and approved state are set only after the loop, so listeners see
            // one final set of values rather than each step.
            HasActiveTransactions = hasActiveTransactions;
            HasActiveApprovableTransactions = hasActiveApprovableTransactions;

            ActiveTransactionsCount = ActiveTransactions.Count;
            UpdateActiveTransactionsApprovedState();
            OnPropertyChanged("IsFiltered");
            return hasActiveTransactions;
        }

        public void UpdateHasErrors()
        {
            // If any of the transactions have errors, we want to mark this object as having errors.
            if (Transactions.Any(t => t.InvoiceView.TransactionHasErrors))
            {
                AddError(null, DataErrorMessages.Error);
                return;
            }

            RemoveError(null, DataErrorMessages.Error);
        }

        private void SetAllApproved(Boolean approved)
        {
            // Only the active transactions are changed, so transactions hidden by the current
            // filters keep their approval.
            foreach (var transaction in ActiveTransactions)
            {
                transaction.SetAllApproved(approved, ViewType.InvoiceView);
            }
        }

        private void Transaction_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A null or blank property name means all properties changed, so both updates run.
            if (String.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("ApprovedState"))
            {
                UpdateActiveTransactionsApprovedState();
            }

            if (String.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("HasErrors"))
            {
                UpdateHasErrors();
            }
        }

        private void Transactions_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed transactions are unhooked and added ones hooked, so the handlers track
            // membership of Transactions.
            if (e.OldItems != null)
            {
                foreach (Transaction transaction in e.OldItems)
                {
                    transaction.PropertyChanged -= Transaction_PropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (Transaction transaction in e.NewItems)
                {
                    transaction.PropertyChanged += Transaction_PropertyChanged;
                }
            }
        }

        private void UpdateActiveTransactionsApprovedState()
        {
            var previousApprovedState = activeTransactionsApprovedState;

            // Mixed means any partly approved transaction, or both fully approved and unapproved
            // ones. For example, [All, None] gives SomeApproved, [All, All] gives AllApproved, and
            // an empty list gives NoneApproved.
            if (ActiveTransactions.Any(t => t.GetApprovedStateForView(ViewType.InvoiceView) == ApprovedState.SomeApproved) ||
                (ActiveTransactions.Any(t => t.GetApprovedStateForView(ViewType.InvoiceView) == ApprovedState.NoneApproved) &&
                 ActiveTransactions.Any(t => t.GetApprovedStateForView(ViewType.InvoiceView) == ApprovedState.AllApproved)))
            {
                activeTransactionsApprovedState = ApprovedState.SomeApproved;
            }
            else if (ActiveTransactions.Any(t => t.GetApprovedStateForView(ViewType.InvoiceView) == ApprovedState.AllApproved))
            {
                activeTransactionsApprovedState = ApprovedState.AllApproved;
            }
            else
            {
                activeTransactionsApprovedState = ApprovedState.NoneApproved;
            }

            // HeaderIsChecked is raised only on an actual change, to avoid redundant binding
            // updates.
            if (activeTransactionsApprovedState != previousApprovedState)
            {
                OnPropertyChanged("HeaderIsChecked");
            }
        }

        #endregion
    }
}
