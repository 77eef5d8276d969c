/*
 * Holds the state behind the rejections tab: a full list of transactions, a filtered and sorted
 * subset for display, and the include and view choices that decide the filter. Each change of
 * either choice, and each new list, rebuilds the subset through SetActiveTransactions, which asks
 * the MainViewModel to fetch details whenever a shown transaction still lacks them. Selecting a
 * transaction starts an asynchronous service call for its reason messages, and responses
 * superseded by a later selection are ignored. The starting choices come from the logged-in user's
 * approval defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
	public class RejectionsViewModel : Observable
	{
		#region Private Members

		/// <summary>
		/// The filtered subset of transactionsField that is currently shown. It is rebuilt in full
		/// by SetActiveTransactions.
		/// </summary>
		private SortableObservableCollection<Transaction> activeTransactions;
		/// <summary>
		/// Wraps activeTransactions and sorts it by TransactionDate, then TransactionNumber,
		/// without reordering the underlying collection.
		/// </summary>
		private PagedCollectionView activeTransactionsView;

		/// <summary>
		/// Identifies the most recent reason-message request; a response whose user state does not
		/// match it is dropped.
		/// </summary>
		private Guid currentGetReasonMessages;

		private IncludeRejectionSelection includeRejectionSelectionField;

		private MainViewModel mainViewModel;

		private bool retrievingTransactionsField;

		private ReasonMessage selectedReasonMessageField;
		private Transaction selectedTransactionField;

		/// <summary>
		/// Every transaction last supplied through AddTransactions, regardless of the current
		/// filter.
		/// </summary>
		private Collection<Transaction> transactionsField;

		private ViewRejectionSelection viewRejectionSelectionField;

		#endregion

		#region Constructors

		/// <summary>
		/// mainViewModel is assigned before the defaults are applied because those setters call
		/// SetActiveTransactions. At this point transactionsField is empty, so the subset stays
		/// empty and no details request is made.
		/// </summary>
		public RejectionsViewModel(MainViewModel mainViewModel)
		{
            this.mainViewModel = mainViewModel;
            this.transactionsField = new System.Collections.ObjectModel.Collection<Transaction>();
            this.activeTransactions = new SortableObservableCollection<Transaction>();
            this.activeTransactionsView = new PagedCollectionView(this.activeTransactions);
            this.activeTransactionsView.SortDescriptions.Add(new SortDescription("TransactionDate", ListSortDirection.Ascending));
            this.activeTransactionsView.SortDescriptions.Add(new SortDescription("TransactionNumber", ListSortDirection.Ascending));

            DefaultIncludeRejectionType includeRejectionType = App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultIncludeRejectionType;
            switch (includeRejectionType)
            {
                case DefaultIncludeRejectionType.All:
                    this.IncludeAll = true;
                    break;
                case DefaultIncludeRejectionType.Rejected:
                    this.IncludeRejected = true;
                    break;
                // Resubmitted shares its branch with default, so any value not matched above also
                // selects resubmitted rejections.
                case DefaultIncludeRejectionType.Resubmitted:
                default:
                    this.IncludeResubmitted = true;
                    break;
            }

            DefaultViewRejectionBy viewRejectionBy = App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultViewRejectionBy;
            switch (viewRejectionBy)
            {
                case DefaultViewRejectionBy.All:
                    this.ViewAllRejections = true;
                    break;
                // Any value other than All falls back to showing only the user's own rejections.
                default:
                    this.ViewMyRejections = true;
                    break;
            }
        }

		#endregion

		#region Properties

		public SortableObservableCollection<Transaction> ActiveTransactions
		{
			get { return this.activeTransactions; }
		}
		public PagedCollectionView ActiveTransactionsView
		{
			get { return this.activeTransactionsView; }
		}

		public IncludeRejectionSelection IncludeRejectionSelection
		{
			get { return this.includeRejectionSelectionField; }
			set
			{
				if (value != this.IncludeRejectionSelection)
				{
					this.includeRejectionSelectionField = value;
					OnPropertyChanged("IncludeRejectionSelection");
				}
			}
		}
		
		/// <summary>
		/// Setting false is ignored; only setting true on an unselected option changes the enum.
		/// This lets the three Include flags act as one exclusive choice, so notifications are
		/// raised for all three and the list is refiltered.
		/// </summary>
		public bool IncludeAll
		{
			get { return this.IncludeRejectionSelection == Approval.IncludeRejectionSelection.All; }
			set
			{
				// Setting the IncludeRejectionSelection property directly raises only its own
				// notification and does not refilter, so the bool setters are the path that keeps
				// the list in step.
				if (value && !this.IncludeAll)
				{
					this.IncludeRejectionSelection = Approval.IncludeRejectionSelection.All;
					OnPropertyChanged("IncludeAll");
					OnPropertyChanged("IncludeRejected");
					OnPropertyChanged("IncludeResubmitted");
					this.SetActiveTransactions();
				}
			}
		}

		public bool IncludeRejected
		{
			get { return this.IncludeRejectionSelection == Approval.IncludeRejectionSelection.Rejected; }
			set
			{
				if (value && !this.IncludeRejected)
				{
					this.IncludeRejectionSelection = Approval.IncludeRejectionSelection.Rejected;
					OnPropertyChanged("IncludeAll");
					OnPropertyChanged("IncludeRejected");
					OnPropertyChanged("IncludeResubmitted");
					this.SetActiveTransactions();
				}
			}
		}

		public bool IncludeResubmitted
		{
			get { return this.IncludeRejectionSelection == Approval.IncludeRejectionSelection.Resubmitted; }
			set
			{
				if (value && !this.IncludeResubmitted)
				{
					this.IncludeRejectionSelection = Approval.IncludeRejectionSelection.Resubmitted;
					OnPropertyChanged("IncludeAll");
					OnPropertyChanged("IncludeRejected");
					OnPropertyChanged("IncludeResubmitted");
					this.SetActiveTransactions();
				}
			}
		}

		public bool RetrievingTransactions
		{
			get { return this.retrievingTransactionsField; }
			set
			{
				if (value != this.RetrievingTransactions)
				{
					this.retrievingTransactionsField = value;
					OnPropertyChanged("RetrievingTransactions");
				}
			}
		}

		public ReasonMessage SelectedReasonMessage
		{
			get { return this.selectedReasonMessageField; }
			set
			{
				if (value != this.SelectedReasonMessage)
				{
					this.selectedReasonMessageField = value;
					this.OnPropertyChanged("SelectedReasonMessage");
				}
			}
		}
		/// <summary>
		/// Also notifies SelectedTransactionView, which is derived from this value, and then
		/// requests reason messages for the new selection.
		/// </summary>
		public Transaction SelectedTransaction
		{
			get { return this.selectedTransactionField; }
			set
			{
                if (value != this.SelectedTransaction)
                {
                    this.selectedTransactionField = value;
                    this.OnPropertyChanged("SelectedTransaction");
                    this.OnPropertyChanged("SelectedTransactionView");
                    this.GetReasonMessages(this.SelectedTransaction);
                }
			}
		}
		/// <summary>
		/// Null when nothing is selected; otherwise the selected transaction's RejectionsView.
		/// </summary>
		public TransactionViewModel SelectedTransactionView
		{
			get { return this.SelectedTransaction != null ? this.SelectedTransaction.RejectionsView : null; }
		}

		/// <summary>
		/// Same true-only pattern as the Include flags, forming an exclusive pair with
		/// ViewMyRejections.
		/// </summary>
		public bool ViewAllRejections
		{
			get { return this.ViewRejectionSelection == Approval.ViewRejectionSelection.All; }
			set
			{
				if (value && !this.ViewAllRejections)
				{
					this.ViewRejectionSelection = Approval.ViewRejectionSelection.All;
					OnPropertyChanged("ViewMyRejections");
					OnPropertyChanged("ViewAllRejections");
					this.SetActiveTransactions();
				}
			}
		}

		public bool ViewMyRejections
		{
			get { return this.ViewRejectionSelection == Approval.ViewRejectionSelection.Mine; }
			set
			{
				if (value && !this.ViewMyRejections)
				{
					this.ViewRejectionSelection = Approval.ViewRejectionSelection.Mine;
					OnPropertyChanged("ViewMyRejections");
					OnPropertyChanged("ViewAllRejections");
					this.SetActiveTransactions();
				}
			}
		}

		public ViewRejectionSelection ViewRejectionSelection
		{
			get { return this.viewRejectionSelectionField; }
			set
			{
				if (value != this.ViewRejectionSelection)
				{
					this.viewRejectionSelectionField = value;
					OnPropertyChanged("ViewRejectionSelection");
				}
			}
		}

		#endregion

		#region Methods

		public void AddObjectError(string error)
		{
			// A null property name records the error against the object as a whole rather than a
			// single property.
			this.AddError(null, error);
		}

		/// <summary>
		/// Replaces the whole list rather than appending; a null argument leaves it empty. The
		/// filter is then applied again.
		/// </summary>
		public void AddTransactions(IEnumerable<Transaction> transactions)
		{
		    this.transactionsField.Clear();
		    if(transactions != null)
		    {
		        foreach(Transaction transaction in transactions)
		        {
		            this.transactionsField.Add(transaction);
		        }
		    }
		    this.SetActiveTransactions();
		}

		public void RemoveObjectError(string error)
		{
			this.RemoveError(null, error);
		}

		/// <summary>
		/// Clears transactions and errors. The refilter leaves the subset empty and so makes no
		/// details request; OnErrorsChanged(null) then signals that object-level errors changed.
		/// </summary>
		public void Refresh()
		{
			this.transactionsField.Clear();
			this.RemoveErrors();
			this.SetActiveTransactions();
			this.OnErrorsChanged(null);
		}

		public void ViewDisposed()
		{
		}

		/// <summary>
		/// Nothing is sent when there is no selection or when this transaction's messages are
		/// already retrieved. For example, if A is selected and then B before A's reply,
		/// currentGetReasonMessages holds B's request, so A's reply is dropped even when it
		/// succeeded.
		/// </summary>
		private void GetReasonMessages(Transaction transaction)
		{
			// only retrieve if transaction is valid and not previously requested
			if (transaction != null && transaction.ReasonMessagesRetrieved == false)
			{
				// create new AsyncUserState
				var userState = new AsyncUserState();

				// track current request
				this.currentGetReasonMessages = userState.CurrentRequest;

				// create new GetReasonMessagesRequest
				var getReasonMessagesRequest = new GetReasonMessagesRequest
				{
					Context = App.Data.GetEncryptedSessionContext(),
					TransactionNumber = transaction.TransactionNumber
				};
				// create new service and register callback
				var service = new ProjectCostServiceClient();
				// The client is closed with the request's user state first, whatever the outcome.
				// The conditions short-circuit in order: login, then current request, then service
				// errors. A successful result is stored on the transaction captured at request
				// time, not on whatever is selected when the reply arrives.
				service.GetReasonMessagesCompleted += (s, e) =>
				{
					((ProjectCostServiceClient)s).CloseAsync(e.UserState);
					service = null;
					if (App.LoggedIn &&
						// check current rejection reasons request
						userState.IsCurrentContext(this.currentGetReasonMessages) &&
						// check for service errors
						ProjectCostServiceClient.CheckErrors(e) == true)
					{
						// check response success
						if (e.Result.Success == true)
						{
							// store result
                            transaction.AddReasonMessages(e.Result.ReasonMessages);
						}
						else
						{
							// show response message
							MessageWindow.ShowResponseErrorMessage(e);
						}
					}
				};
				// call service
				service.GetReasonMessagesAsync(getReasonMessagesRequest, userState);
			}
		}

        /// <summary>
        /// Checks run in order. None on either choice excludes everything, and All on both includes
        /// everything. Otherwise Mine requires MyRejection, and Rejected or Resubmitted require
        /// that status on either the billing or the cost workflow. Example: with Mine and Rejected,
        /// a transaction of the user's with billing Rejected and cost Resubmitted is included, and
        /// it would also be included under Resubmitted.
        /// </summary>
        private bool IncludeTransaction(Transaction transaction)
        {
            if (this.ViewRejectionSelection == Approval.ViewRejectionSelection.None || this.IncludeRejectionSelection == Approval.IncludeRejectionSelection.None)
            {
                return false;
            }
            if (this.ViewRejectionSelection == Approval.ViewRejectionSelection.All && this.IncludeRejectionSelection == Approval.IncludeRejectionSelection.All)
            {
                return true;
            }
            if (this.ViewRejectionSelection == Approval.ViewRejectionSelection.Mine && !transaction.MyRejection)
            {
                return false;
            }
            if (this.IncludeRejectionSelection == Approval.IncludeRejectionSelection.Rejected && transaction.BillingWorkflowStatus != WorkflowStatus.Rejected && transaction.CostWorkflowStatus != WorkflowStatus.Rejected)
            {
                return false;
            }
            if (this.IncludeRejectionSelection == Approval.IncludeRejectionSelection.Resubmitted && transaction.BillingWorkflowStatus != WorkflowStatus.Resubmitted && transaction.CostWorkflowStatus != WorkflowStatus.Resubmitted)
            {
                return false;
            }

            return true;
        }

		/// <summary>
		/// The subset is cleared and refilled in the order of transactionsField; the view applies
		/// the sort afterwards.
		/// </summary>
		private void SetActiveTransactions()
		{
		    this.ActiveTransactions.Clear();
		    foreach(Transaction transaction in this.transactionsField)
		    {
		        if(this.IncludeTransaction(transaction) == true)
		        {
		            this.ActiveTransactions.Add(transaction);
		        }
		    }
            // check if any transaction details are not retrieved
		    if(this.ActiveTransactions.Any(t => t.DetailsRetrieved == false))
		    {
                // go retrieve them
		        this.mainViewModel.GetTransactionDetails(GetTransactionBy.Rejection, 0, null);
		    }
		}

		#endregion
	}
}
