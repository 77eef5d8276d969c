/*
 * View model for approving invoices. It holds the loaded customers, the active transactions of the
 * selected customer, and the filter choices, which are transaction type, approval state, date
 * range and each customer's project filter. It also holds the approve mode and the approved and
 * available billing totals. The constructor builds sorted views over both collections, seeds the
 * radio choices from the login user's defaults, then filters. Every filter change ends in
 * SetActiveTransactions, which has each customer recompute its active transactions and copies the
 * selected customer's into ActiveTransactions. It then refreshes command states and totals.
 * ViewDisposed must be called to detach the handlers the constructor adds.
 */
using WorkflowStatus = IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using DataContract = IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
	public class InvoiceViewModel : Observable
	{
		private decimal approvedTotalAmountField;
		private ApproveType approveTypeField;
		private decimal availableTotalAmountField;
		private DateTime? dateRangeEndField;
		private DateTime? dateRangeStartField;
		private DisplayBy displayBy;
		/// <summary>
		/// Bounds handed to each customer's filter; they stay at DateTime.MinValue and MaxValue
		/// unless a valid range sets them.
		/// </summary>
		private DateTime effectiveDateRangeEnd;
		private DateTime effectiveDateRangeStart;
		private IncludeApprovalType includeApprovalTypeField;
		private IncludeTransactionType includeTransactionTypeField;
		/// <summary>
		/// Used to request transaction details from the server side when a customer lacking them is
		/// selected.
		/// </summary>
		private MainViewModel mainViewModel;
		private bool retrievingTransactionsField;
		private Customer selectedCustomerField;
		private Transaction selectedTransactionField;

		public InvoiceViewModel(MainViewModel mainViewModel)
		{
			this.mainViewModel = mainViewModel;

			this.CustomerList = new ObservableCollection<Customer>();

			this.CustomerListView = new PagedCollectionView(this.CustomerList);
			this.CustomerListView.SortDescriptions.Add(new SortDescription("CustomerLabel", ListSortDirection.Ascending));

			this.ActiveTransactions = new SortableObservableCollection<Transaction>();
			// Item changes feed ActiveTransactions_PropertyChanged so totals follow approval
			// edits; ViewDisposed removes this handler.
			this.ActiveTransactions.ItemPropertyChanged += ActiveTransactions_PropertyChanged;

			this.ActiveTransactionsView = new PagedCollectionView(this.ActiveTransactions);
			// Rows are ordered by transaction date, then by transaction number within the same
			// date.
			this.ActiveTransactionsView.SortDescriptions.Add(new SortDescription("TransactionDate", ListSortDirection.Ascending));
			this.ActiveTransactionsView.SortDescriptions.Add(new SortDescription("TransactionNumber", ListSortDirection.Ascending));

			this.displayBy = App.Data.DisplayBy;
			// This subscription outlives the view unless ViewDisposed detaches it.
			App.Data.DisplayByChanged += this.Data_DisplayByChanged;

			this.effectiveDateRangeEnd = DateTime.MaxValue;
			this.effectiveDateRangeStart = DateTime.MinValue;

			this.ClearFilterCommand = new DelegateCommand(this.ClearFilterCommandExecute, this.ClearFilterCommandCanExecute);
			this.FilterCommand = new DelegateCommand(this.FilterCommandExecute, this.FilterCommandCanExecute);

			// An unrecognised default lands in the combined Both/default case, so approve mode
			// falls back to Both.
			switch (App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultApproveBy)
			{
				case DataContract.Approval.DefaultApproveBy.Billing:
					// CustomerList is still empty here, so UpdateApproveType inside the setter
					// changes nothing and only the field is set.
					this.ApproveBilling = true;
					break;

				case DataContract.Approval.DefaultApproveBy.Both:
				default:
					this.ApproveBoth = true;
					break;

				case DataContract.Approval.DefaultApproveBy.Cost:
					this.ApproveCost = true;
					break;
			}

			// An unrecognised default falls back to All, as it does for the transaction type
			// switch below.
			switch (App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultIncludeApprovalType)
			{
				case DataContract.Approval.DefaultIncludeApprovalType.All:
				default:
					IncludeApprovalTypeAll = true;
					break;

				case DataContract.Approval.DefaultIncludeApprovalType.Approved:
					this.IncludeApprovalTypeApproved = true;
					break;

				case DataContract.Approval.DefaultIncludeApprovalType.Unapproved:
					this.IncludeApprovalTypeUnapproved = true;
					break;
			}

			switch (App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultIncludeTransactionType)
			{
				case DataContract.Approval.DefaultIncludeTransactionType.All:
				default:
					this.IncludeTransactionTypeAll = true;
					break;

				case DataContract.Approval.DefaultIncludeTransactionType.Expense:
					this.IncludeTransactionTypeExpense = true;
					break;

				case DataContract.Approval.DefaultIncludeTransactionType.Time:
					this.IncludeTransactionTypeTime = true;
					break;
			}

			// Applies the seeded choices once more; with no customers loaded yet this just leaves
			// ActiveTransactions empty and both totals at zero.
			this.SetActiveTransactions();
		}

		public SortableObservableCollection<Transaction> ActiveTransactions { get; private set; }

		public PagedCollectionView ActiveTransactionsView { get; private set; }

		/// <summary>
		/// The three Approve properties behave as one radio group over approveTypeField. Only a
		/// true value is acted on, so a false from an unchecked radio button is ignored. All three
		/// names are raised so every button's binding refreshes.
		/// </summary>
		public bool ApproveBilling
		{
			get
			{
				return this.approveTypeField == ApproveType.Billing;
			}

			set
			{
				if (value == true && this.ApproveBilling != true)
				{
					this.approveTypeField = ApproveType.Billing;
					this.UpdateApproveType();

					this.OnPropertyChanged("ApproveBilling");
					this.OnPropertyChanged("ApproveBoth");
					this.OnPropertyChanged("ApproveCost");
				}
			}
		}

		public bool ApproveBoth
		{
			get
			{
				return this.approveTypeField == ApproveType.Both;
			}

			set
			{
				if (value == true && this.ApproveBoth != true)
				{
					this.approveTypeField = ApproveType.Both;
					this.UpdateApproveType();

					this.OnPropertyChanged("ApproveBilling");
					this.OnPropertyChanged("ApproveBoth");
					this.OnPropertyChanged("ApproveCost");
				}
			}
		}

		public bool ApproveCost
		{
			get
			{
				return this.approveTypeField == ApproveType.Cost;
			}

			set
			{
				if (value == true && this.ApproveCost != true)
				{
					this.approveTypeField = ApproveType.Cost;
					this.UpdateApproveType();

					this.OnPropertyChanged("ApproveBilling");
					this.OnPropertyChanged("ApproveBoth");
					this.OnPropertyChanged("ApproveCost");
				}
			}
		}

		/// <summary>
		/// Set only by UpdateTotals; a notification is raised only when the sum actually changes.
		/// </summary>
		public decimal ApprovedTotalAmount
		{
			get
			{
				return this.approvedTotalAmountField;
			}

			private set
			{
				if (value != this.ApprovedTotalAmount)
				{
					this.approvedTotalAmountField = value;
					this.OnPropertyChanged("ApprovedTotalAmount");
				}
			}
		}

		public decimal AvailableTotalAmount
		{
			get
			{
				return this.availableTotalAmountField;
			}

			private set
			{
				if (value != this.AvailableTotalAmount)
				{
					this.availableTotalAmountField = value;
					this.OnPropertyChanged("AvailableTotalAmount");
				}
			}
		}

		public DelegateCommand ClearFilterCommand { get; private set; }

		public ObservableCollection<Customer> CustomerList { get; private set; }

		public PagedCollectionView CustomerListView { get; private set; }

		/// <summary>
		/// Each change is checked against DateRangeStart in CheckDateRange, which also re-filters
		/// the transactions.
		/// </summary>
		public DateTime? DateRangeEnd
		{
			get
			{
				return this.dateRangeEndField;
			}

			set
			{
				if (value != this.DateRangeEnd)
				{
					this.dateRangeEndField = value;
					this.OnPropertyChanged("DateRangeEnd");
					this.CheckDateRange();
				}
			}
		}

		public DateTime? DateRangeStart
		{
			get
			{
				return this.dateRangeStartField;
			}

			set
			{
				if (value != this.DateRangeStart)
				{
					this.dateRangeStartField = value;
					this.OnPropertyChanged("DateRangeStart");
					this.CheckDateRange();
				}
			}
		}

		public DelegateCommand FilterCommand { get; private set; }

		public IncludeApprovalType IncludeApprovalType
		{
			get
			{
				return this.includeApprovalTypeField;
			}

			private set
			{
				if (value != this.IncludeApprovalType)
				{
					this.includeApprovalTypeField = value;
					this.OnPropertyChanged("IncludeApprovalType");
				}
			}
		}

		/// <summary>
		/// The IncludeApprovalType booleans form a radio group over IncludeApprovalType. Only a
		/// true that changes the selection applies, and it re-filters through
		/// SetActiveTransactions.
		/// </summary>
		public bool IncludeApprovalTypeAll
		{
			get
			{
				return this.IncludeApprovalType == IncludeApprovalType.All;
			}

			set
			{
				if (value == true && this.IncludeApprovalTypeAll != true)
				{
					this.IncludeApprovalType = WebSuite.Client.Approval.IncludeApprovalType.All;

					this.OnPropertyChanged("IncludeApprovalTypeAll");
					this.OnPropertyChanged("IncludeApprovalTypeApproved");
					this.OnPropertyChanged("IncludeApprovalTypeUnapproved");

					this.SetActiveTransactions();
				}
			}
		}

		public bool IncludeApprovalTypeApproved
		{
			get
			{
				return this.IncludeApprovalType == IncludeApprovalType.Approved;
			}

			set
			{
				if (value == true && this.IncludeApprovalTypeApproved != true)
				{
					this.IncludeApprovalType = WebSuite.Client.Approval.IncludeApprovalType.Approved;

					this.OnPropertyChanged("IncludeApprovalTypeAll");
					this.OnPropertyChanged("IncludeApprovalTypeApproved");
					this.OnPropertyChanged("IncludeApprovalTypeUnapproved");

					this.SetActiveTransactions();
				}
			}
		}

		public bool IncludeApprovalTypeUnapproved
		{
			get
			{
				return this.IncludeApprovalType == IncludeApprovalType.Unapproved;
			}

			set
			{
				if (value == true && this.IncludeApprovalTypeUnapproved != true)
				{
					this.IncludeApprovalType = WebSuite.Client.Approval.IncludeApprovalType.Unapproved;

					this.OnPropertyChanged("IncludeApprovalTypeAll");
					this.OnPropertyChanged("IncludeApprovalTypeApproved");
					this.OnPropertyChanged("IncludeApprovalTypeUnapproved");

					this.SetActiveTransactions();
				}
			}
		}

		public IncludeTransactionType IncludeTransactionType
		{
			get
			{
				return this.includeTransactionTypeField;
			}

			private set
			{
				if (value != this.IncludeTransactionType)
				{
					this.includeTransactionTypeField = value;
					this.OnPropertyChanged("IncludeTransactionType");
				}
			}
		}

		/// <summary>
		/// The IncludeTransactionType booleans follow the same radio pattern, switching the Time
		/// and Expense inclusion flags that SetActiveTransactions builds.
		/// </summary>
		public bool IncludeTransactionTypeAll
		{
			get
			{
				return this.IncludeTransactionType == IncludeTransactionType.All;
			}
			
			set
			{
				if (value == true && this.IncludeTransactionTypeAll != true)
				{
					this.IncludeTransactionType = WebSuite.Client.Approval.IncludeTransactionType.All;

					this.OnPropertyChanged("IncludeTransactionTypeAll");
					this.OnPropertyChanged("IncludeTransactionTypeExpense");
					this.OnPropertyChanged("IncludeTransactionTypeTime");

					this.SetActiveTransactions();
				}
			}
		}

		public bool IncludeTransactionTypeExpense
		{
			get
			{
				return this.IncludeTransactionType == IncludeTransactionType.Expense;
			}
			
			set
			{
				if (value == true && this.IncludeTransactionTypeExpense != true)
				{
					this.IncludeTransactionType = WebSuite.Client.Approval.IncludeTransactionType.Expense;

					this.OnPropertyChanged("IncludeTransactionTypeAll");
					this.OnPropertyChanged("IncludeTransactionTypeExpense");
					this.OnPropertyChanged("IncludeTransactionTypeTime");

					this.SetActiveTransactions();
				}
			}
		}

		public bool IncludeTransactionTypeTime
		{
			get
			{
				return this.IncludeTransactionType == IncludeTransactionType.Time;
			}
			
			set
			{
				if (value == true && this.IncludeTransactionTypeTime != true)
				{
					this.IncludeTransactionType = WebSuite.Client.Approval.IncludeTransactionType.Time;

					this.OnPropertyChanged("IncludeTransactionTypeAll");
					this.OnPropertyChanged("IncludeTransactionTypeExpense");
					this.OnPropertyChanged("IncludeTransactionTypeTime");

					this.SetActiveTransactions();
				}
			}
		}

		public bool RetrievingTransactions
		{
			get
			{
				return this.retrievingTransactionsField;
			}

			set
			{
				if (value != this.RetrievingTransactions)
				{
					this.retrievingTransactionsField = value;
					this.OnPropertyChanged("RetrievingTransactions");
				}
			}
		}

		public Customer SelectedCustomer
		{
			get
			{
				return this.selectedCustomerField;
			}

			// The list is rebuilt from the new customer's current active transactions, and a null
			// customer leaves it empty with zero totals. If any of the customer's transactions
			// lack details, MainViewModel fetches them by customer number. UpdateFilterState is
			// passed as the callback, so the Filter command can enable once all details are
			// present.
			set
			{
				if (value != this.SelectedCustomer)
				{
					this.selectedCustomerField = value;
					this.OnPropertyChanged("SelectedCustomer");

					this.ActiveTransactions.Clear();

					if (this.SelectedCustomer != null)
					{
						foreach (var transaction in this.SelectedCustomer.ActiveTransactions)
						{
							this.ActiveTransactions.Add(transaction);
						}

						if (this.SelectedCustomer.Transactions.Any(t => t.DetailsRetrieved == false))
						{
							this.mainViewModel.GetTransactionDetails(DataContract.Approval.GetTransactionBy.CustomerNumber, this.SelectedCustomer.CustomerNumber, new Action(this.UpdateFilterState));
						}
					}

					this.UpdateFilterState();
					this.UpdateTotals();
				}
			}
		}

		public Transaction SelectedTransaction
		{
			get
			{
				return this.selectedTransactionField;
			}

			set
			{
				if (value != this.SelectedTransaction)
				{
					this.selectedTransactionField = value;
					this.OnPropertyChanged("SelectedTransaction");
					// SelectedTransactionView is derived from SelectedTransaction, so both names
					// are raised together.
					this.OnPropertyChanged("SelectedTransactionView");
				}
			}
		}

		public TransactionViewModel SelectedTransactionView
		{
			get
			{
				return this.SelectedTransaction?.InvoiceView;
			}
		}

		/// <summary>
		/// Replaces the contents, and a null argument leaves the list empty. It applies neither
		/// approve mode nor filters; SetCustomerList does that.
		/// </summary>
		public void AddCustomerList(IEnumerable<Customer> customerList)
		{
			this.CustomerList.Clear();

			if (customerList != null)
			{
				foreach (var customer in customerList)
				{
					this.CustomerList.Add(customer);
				}
			}
		}

		public void AddObjectError(string error)
		{
			// A null property name records the error against the object as a whole rather than
			// against one property.
			this.AddError(null, error);
		}

		/// <summary>
		/// SelectedCustomer is not reset here, so SetActiveTransactions refills ActiveTransactions
		/// from it. ErrorsChanged is then raised once with a null property for all cleared errors.
		/// </summary>
		public void Refresh()
		{
			this.CustomerList.Clear();

			this.RemoveErrors();

			this.SetActiveTransactions();

			this.OnErrorsChanged(null);
		}

		public void RemoveObjectError(string error)
		{
			this.RemoveError(null, error);
		}

		/// <summary>
		/// Pushes the current approve mode to every customer, then recomputes active transactions
		/// with the current filters.
		/// </summary>
		public void SetCustomerList()
		{
			this.UpdateApproveType();
			this.SetActiveTransactions();
		}

		public void ViewDisposed()
		{
			this.ActiveTransactions.ItemPropertyChanged -= ActiveTransactions_PropertyChanged;
			App.Data.DisplayByChanged -= this.Data_DisplayByChanged;
		}

		private void ActiveTransactions_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A null or blank property name means all properties changed, so totals are recomputed
			// then as well as on ApprovedState changes.
			if (String.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("ApprovedState"))
			{
				this.UpdateTotals();
			}
		}

		private void CheckDateRange()
		{
			// The bounds are reset first, so when end precedes start they stay open at MinValue
			// and MaxValue while the error is shown.
			this.effectiveDateRangeEnd = DateTime.MaxValue;
			this.effectiveDateRangeStart = DateTime.MinValue;

			// Lifted comparison yields false when either date is null, so an error is recorded
			// only when both dates are set and the end is earlier.
			if (this.DateRangeStart != null && this.DateRangeEnd != null & this.DateRangeEnd < this.DateRangeStart)
			{
				// The same message text is used to add and remove the error, keyed on
				// DateRangeEnd.
				this.AddError("DateRangeEnd", DataErrorMessages.InvalidDateRange);
			}
			else
			{
				this.RemoveError("DateRangeEnd", DataErrorMessages.InvalidDateRange);

				if (this.DateRangeStart != null)
				{
					this.effectiveDateRangeStart = this.DateRangeStart.Value;
				}

				if (this.DateRangeEnd != null)
				{
					this.effectiveDateRangeEnd = this.DateRangeEnd.Value;
				}
			}

			this.SetActiveTransactions();
		}

		/// <summary>
		/// Enabled only for a selected customer whose project filter header is unchecked (false) or
		/// indeterminate (null).
		/// </summary>
		private bool ClearFilterCommandCanExecute()
		{
			if (this.SelectedCustomer != null)
			{
				var headerIsChecked = this.SelectedCustomer.ProjectFilter.HeaderIsChecked;

				if (headerIsChecked == null || headerIsChecked == false)
				{
					return true;
				}
			}

			return false;
		}

		private void ClearFilterCommandExecute()
		{
			// Execute re-checks CanExecute so a direct call without a selected customer does
			// nothing.
			if (this.ClearFilterCommand.CanExecute())
			{
				this.SelectedCustomer.ProjectFilter.HeaderIsChecked = true;

				this.SetActiveTransactions();
			}
		}

		/// <summary>
		/// Propagates the new display mode to every loaded customer and to the transactions in the
		/// current active list.
		/// </summary>
		private void Data_DisplayByChanged(object sender, DisplayByChangedEventArgs e)
		{
			this.displayBy = e.NewDisplayBy;

			foreach (var customer in this.CustomerList)
			{
				customer.DisplayBy = this.displayBy;
			}

			foreach (var transaction in this.ActiveTransactions)
			{
				transaction.DisplayBy = this.displayBy;
			}
		}

		private bool FilterCommandCanExecute()
		{
			// Requires details for all of the selected customer's transactions; a customer with no
			// transactions passes, since All is true on an empty sequence.
			return this.SelectedCustomer != null && this.SelectedCustomer.Transactions.All(t => t.DetailsRetrieved == true);
		}

		private void FilterCommandExecute()
		{
			if (this.FilterCommand.CanExecute())
			{
				// The project list is built once per customer. Each distinct ProjectId is matched
				// case-insensitively and keeps the description of its first transaction.
				if (this.SelectedCustomer.ProjectFilter.Initialized == false)
				{
					this.SelectedCustomer.ProjectFilter.Initialized = true;

					foreach (var transaction in this.SelectedCustomer.Transactions)
					{
						if (this.SelectedCustomer.ProjectFilter.Projects.Any(t => t.ProjectId.Equals(transaction.ProjectId, StringComparison.OrdinalIgnoreCase)) == false)
						{
							this.SelectedCustomer.ProjectFilter.Projects.Add(new CustomerProject(transaction.ProjectId, transaction.ProjectDescription));
						}
					}
				}

				// Given to the project filter window as its callback; it re-runs filtering so the
				// edited project selection takes effect.
				Action okCallback = () =>
				{
					this.SetActiveTransactions();
				};

				InvoiceFilterProjectsChildWindow.FilterProjects(this.SelectedCustomer.ProjectFilter, okCallback);
			}
		}

		private void SetActiveTransactions()
		{
			// For example, transaction type Time with approval type All gives includeTime true and
			// includeExpense false, with both approval flags true.
			var includeTime = this.IncludeTransactionTypeAll || this.IncludeTransactionTypeTime;
			var includeExpense = this.IncludeTransactionTypeAll || this.IncludeTransactionTypeExpense;
			var includeApproved = this.IncludeApprovalTypeAll || this.IncludeApprovalTypeApproved;
			var includeUnapproved = this.IncludeApprovalTypeAll || this.IncludeApprovalTypeUnapproved;

			foreach (var customer in this.CustomerList)
			{
				customer.SetActiveTransactions(includeTime, includeExpense, includeApproved, includeUnapproved, this.effectiveDateRangeStart, this.effectiveDateRangeEnd);
			}

			// The list is cleared and refilled so the sorted view reflects exactly the selected
			// customer's recomputed active set.
			this.ActiveTransactions.Clear();

			if (this.SelectedCustomer != null)
			{
				foreach (var transaction in this.SelectedCustomer.ActiveTransactions)
				{
					this.ActiveTransactions.Add(transaction);
				}
			}

			this.UpdateFilterState();
			this.UpdateTotals();
		}

		private void UpdateApproveType()
		{
			foreach (var customer in this.CustomerList)
			{
				customer.ApproveType = this.approveTypeField;
			}
		}

		/// <summary>
		/// Makes bound controls re-query both commands, which depend on the selection and on
		/// retrieved transaction details.
		/// </summary>
		private void UpdateFilterState()
		{
			this.ClearFilterCommand.OnCanExecuteChanged();
			this.FilterCommand.OnCanExecuteChanged();
		}

		/// <summary>
		/// Approved counts rows with BillingApproved, or with workflow status Approved that are not
		/// unapproved, rejected or excluded. Available sums every active row. For rows of 100
		/// (BillingApproved), 50 (workflow status Approved but rejected) and 25 (neither), approved
		/// is 100 and available is 175.
		/// </summary>
		private void UpdateTotals()
		{
			var approvedTransactionAmounts =
				from transaction in this.ActiveTransactions
				where transaction.BillingApproved == true ||
					(transaction.BillingWorkflowStatus == WorkflowStatus.Approved && 
						transaction.BillingUnapproved == false && 
						transaction.BillingRejected == false &&
						transaction.BillingExcluded == false)
				select transaction.BillingExtendedAmount;

			this.ApprovedTotalAmount = approvedTransactionAmounts.Sum();

			this.AvailableTotalAmount = this.ActiveTransactions.Sum(t => t.BillingExtendedAmount);
		}

		private static class DataErrorMessages
		{
			public const string InvalidCustomerId = "Customer ID not found";
			public const string InvalidDateRange = "End date cannot be earlier than the start date";
		}
	}
}
