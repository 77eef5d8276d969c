/*
 * Wraps one statement-line data contract so the import grid can bind to it. Editable properties
 * write straight through to the wrapped contract and raise change notifications, and read-only
 * ones forward its values. The IsSelected tick exists only in the wrapper and invokes the callback
 * given at construction when it changes. An implicit conversion returns the wrapped contract
 * itself, so edited lines can go directly into a save request.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    /// <summary>
    /// A credit-card statement line on the import screen (wraps the StatementTransaction contract) with the
    /// tick that picks it for saving. Ticking or unticking calls back the screen, which updates its header.
    /// </summary>
    public class StatementTransaction : Observable
    {
        private readonly DataContracts.TimeExpense.StatementTransaction transactionField;
        private readonly Action isSelectedChanged;
        private bool isSelectedField;

        public StatementTransaction(DataContracts.TimeExpense.StatementTransaction transaction, Action isSelectedChanged)
        {
            // A null contract is rejected, but the callback may be null because it is invoked with
            // ?.
            transactionField = transaction ?? throw new ArgumentNullException(nameof(transaction));
            this.isSelectedChanged = isSelectedChanged;
        }

        public bool IsSelected
        {
            get { return isSelectedField; }
            set
            {
                if (value != isSelectedField)
                {
                    isSelectedField = value;
                    OnPropertyChanged(nameof(IsSelected));
                    // The callback runs after the notification, and only when the value actually
                    // changes.
                    isSelectedChanged?.Invoke();
                }
            }
        }

        public string BillingDescription
        {
            get { return transactionField.BillingDescription; }
            // The write lands on the wrapped contract, so the object returned by the implicit
            // conversion carries the edit.
            set { Set(transactionField.BillingDescription, value, v => transactionField.BillingDescription = v, nameof(BillingDescription)); }
        }

        public bool Exclude
        {
            get { return transactionField.Exclude; }
            set { Set(transactionField.Exclude, value, v => transactionField.Exclude = v, nameof(Exclude)); }
        }

        public string ProjectDescription { get { return transactionField.ProjectDescription; } }

        public string ProjectId
        {
            get { return transactionField.ProjectId; }
            set { Set(transactionField.ProjectId, value, v => transactionField.ProjectId = v, nameof(ProjectId)); }
        }

        public string TaskDescription { get { return transactionField.TaskDescription; } }

        public string TaskId
        {
            get { return transactionField.TaskId; }
            set { Set(transactionField.TaskId, value, v => transactionField.TaskId = v, nameof(TaskId)); }
        }

        public string CardName { get { return transactionField.CardName; } }

        public string FinancialInstitution { get { return transactionField.FinancialInstitution; } }

        public bool IsCredit { get { return transactionField.IsCredit; } }

        public string Last4 { get { return transactionField.Last4; } }

        public string NameOnCard { get { return transactionField.NameOnCard; } }

        public DateTime PostedDate { get { return transactionField.PostedDate; } }

        public decimal TransactionAmount { get { return transactionField.TransactionAmount; } }

        public DateTime TransactionDate { get { return transactionField.TransactionDate; } }

        public string TransactionDescription
        {
            get { return transactionField.TransactionDescription; }
            set { Set(transactionField.TransactionDescription, value, v => transactionField.TransactionDescription = v, nameof(TransactionDescription)); }
        }

        public string TransactionId { get { return transactionField.TransactionId; } }

        public string TransactionType { get { return transactionField.TransactionType; } }

        /// <summary>
        /// Compares using object.Equals and writes and notifies only on a difference. For example,
        /// setting Exclude to true when it is already true raises nothing.
        /// </summary>
        private void Set<T>(T current, T value, Action<T> set, string propertyName)
        {
            if (!Equals(current, value))
            {
                set(value);
                OnPropertyChanged(propertyName);
            }
        }

        public static implicit operator DataContracts.TimeExpense.StatementTransaction(StatementTransaction transaction)
        {
            // A null wrapper converts to null. Otherwise the result is the same contract instance
            // the wrapper edits, not a copy.
            return transaction?.transactionField;
        }
    }
}
