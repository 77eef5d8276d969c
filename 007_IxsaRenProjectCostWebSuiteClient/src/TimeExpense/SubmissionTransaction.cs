/*
 * Wraps one server transaction of a submission batch for the Submit screen's list. Its fields are
 * exposed read-only, plus two view-side values: a Submit tick and the DisplayBy choice. Submission
 * creates these rows, passing whether the batch is unsubmitted as canSubmit. It then sets
 * DisplayBy, re-ticks remembered rows and listens to Submit changes to keep its own HasSubmitted
 * flag current. OpenTransaction hands the row to the module's Time or Expense entry screen.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    /// <summary>
    /// A transaction row of a submission batch (wraps the SubmissionTransaction contract). Only rows of the
    /// unsubmitted batch can be ticked for submission; double-clicking a row opens its entry screen.
    /// </summary>
    public class SubmissionTransaction : Observable
    {
        private readonly DataContracts.TimeExpense.SubmissionTransaction transactionField;
        private bool submitField;
        private DisplayBy displayByField;

        public SubmissionTransaction(DataContracts.TimeExpense.SubmissionTransaction transaction, bool canSubmit)
        {
            // A null contract is rejected here because every read-only property below dereferences
            // it.
            transactionField = transaction ?? throw new ArgumentNullException(nameof(transaction));
            CanSubmit = canSubmit;
        }

        public bool CanSubmit { get; private set; }

        public bool Submit
        {
            get { return submitField; }
            set
            {
                // Rows that cannot be submitted force any tick back to false. A bound checkbox
                // stays clear, and since nothing changes, no PropertyChanged reaches Submission's
                // HasSubmitted update.
                if (!CanSubmit)
                {
                    value = false;
                }
                if (value != submitField)
                {
                    submitField = value;
                    OnPropertyChanged(nameof(Submit));
                }
            }
        }

        /// <summary>Whether Project and Task show ids or descriptions.</summary>
        public DisplayBy DisplayBy
        {
            get { return displayByField; }
            set
            {
                // Project and Task are computed from DisplayBy, so both are raised too; bound
                // cells then switch between ids and descriptions.
                if (value != displayByField)
                {
                    displayByField = value;
                    OnPropertyChanged(nameof(DisplayBy));
                    OnPropertyChanged(nameof(Project));
                    OnPropertyChanged(nameof(Task));
                }
            }
        }

        public string Project
        {
            get { return DisplayBy == DisplayBy.Id ? transactionField.ProjectId : transactionField.ProjectDescription; }
        }

        public string Task
        {
            get { return DisplayBy == DisplayBy.Id ? transactionField.TaskId : transactionField.TaskDescription; }
        }

        public string BillingDescription { get { return transactionField.BillingDescription; } }

        public decimal ExpenseAmount { get { return transactionField.ExpenseAmount; } }

        public string PayCodeId { get { return transactionField.PayCodeId; } }

        public string ProjectId { get { return transactionField.ProjectId; } }

        public string Status { get { return transactionField.Status; } }

        public string TaskId { get { return transactionField.TaskId; } }

        public decimal TimeAmount { get { return transactionField.TimeAmount; } }

        public DateTime TransactionDate { get { return transactionField.TransactionDate; } }

        public string TransactionDescription { get { return transactionField.TransactionDescription; } }

        public bool TransactionIsRejected { get { return transactionField.TransactionIsRejected; } }

        public int TransactionNumber { get { return transactionField.TransactionNumber; } }

        public TransactionType TransactionType { get { return transactionField.TransactionType; } }

        public string VoucherNumber { get { return transactionField.VoucherNumber; } }

        /// <summary>Opens the transaction on its Time or Expense screen, returning to Submit.</summary>
        public void OpenTransaction()
        {
            // TabView.Submit is passed as the screen to go back to after editing. Any type other
            // than Time goes to the Expense screen.
            var openTransaction = new OpenTransaction(TransactionType, TransactionNumber, TransactionIsRejected, TabView.Submit);
            if (TransactionType == TransactionType.Time)
            {
                App.Current.TimeExpenseWebSuiteModule.OnTimeSelected(this, openTransaction);
            }
            else
            {
                App.Current.TimeExpenseWebSuiteModule.OnExpenseSelected(this, openTransaction);
            }
        }
    }
}
