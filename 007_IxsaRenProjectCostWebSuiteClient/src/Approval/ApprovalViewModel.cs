/*
 * Keeps two hierarchies of approval nodes, one by user and one by task, shows whichever
 * ViewHierarchyBy selects in HierarchyNodes, and mirrors the selected node's filtered transactions
 * into a sorted ActiveTransactions list with running totals. Groups of boolean properties act like
 * radio buttons over three enums (approve type, included transaction type, hierarchy view);
 * turning one on updates the shared field and notifies its siblings. Callers load nodes with
 * AddUserHierarchy and AddTaskHierarchy, then call SetHierarchyNodes to show them. When the
 * selected node has transactions without details, it asks MainViewModel to fetch them.
 * ViewDisposed undoes the item subscription made in the constructor.
 */
using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public class ApprovalViewModel : Observable
    {
        /// <summary>
        /// Both approved amounts are recomputed only by UpdateTotals from the transactions
        /// currently in ActiveTransactions.
        /// </summary>
        private decimal approvedExpenseAmountField;
        private decimal approvedTimeAmountField;
        private ApproveType approveTypeField;
        private DateTime? dateRangeEnd;
        private DateTime? dateRangeStart;
        /// <summary>
        /// Effective dates are the bounds handed to each node's filter. They stay at MinValue and
        /// MaxValue when no date is entered or the range is inverted, so nothing is cut off by
        /// date.
        /// </summary>
        private DateTime effectiveEndDate;
        private DateTime effectiveStartDate;
        private IncludeTransactionType includeTransactionTypeField;
        /// <summary>
        /// Used only to request transaction details for the selected node's number.
        /// </summary>
        private readonly MainViewModel mainViewModel;
        private bool retrievingTransactionsField;
        private HierarchyNode selectedHierarchyNodeField;
        private Transaction selectedTransactionField;
        /// <summary>
        /// Full task hierarchy, kept even while the user view is shown, so switching views needs no
        /// reload.
        /// </summary>
        private readonly Collection<HierarchyNode> taskHierarchyNodesField;
        private decimal totalExpenseAmountField;
        private decimal totalTimeAmountField;
        /// <summary>
        /// Full user hierarchy; like the task list, it is replaced wholesale by its Add method and
        /// emptied by Refresh.
        /// </summary>
        private readonly Collection<HierarchyNode> userHierarchyNodesField;
        private ViewHierarchyBy viewHierarchyByField;

        /// <summary>
        /// Builds the collections, then applies the login user's approval defaults through the
        /// public setters so every dependent notification runs. An unknown default falls back to
        /// Both, All and User respectively. At this point the hierarchies are empty, so the
        /// setters' side effects only reset totals.
        /// </summary>
        public ApprovalViewModel(MainViewModel mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            userHierarchyNodesField = new Collection<HierarchyNode>();
            taskHierarchyNodesField = new Collection<HierarchyNode>();

            ActiveTransactions = new SortableObservableCollection<Transaction>();
            // Item-level changes drive totals; this handler must be removed through ViewDisposed.
            ActiveTransactions.ItemPropertyChanged += ActiveTransactions_PropertyChanged;
            // The paged view sorts by TransactionDate then TransactionNumber, so the displayed
            // order does not depend on the order in which AddRange inserts items.
            ActiveTransactionsView = new PagedCollectionView(ActiveTransactions);
            ActiveTransactionsView.SortDescriptions.Add(new SortDescription("TransactionDate", ListSortDirection.Ascending));
            ActiveTransactionsView.SortDescriptions.Add(new SortDescription("TransactionNumber", ListSortDirection.Ascending));

            HierarchyNodes = new SortableObservableCollection<HierarchyNode>();

            effectiveStartDate = DateTime.MinValue;
            effectiveEndDate = DateTime.MaxValue;

            switch (App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultApproveBy)
            {
                case IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultApproveBy.Billing:
                    ApproveBilling = true;
                    break;

                case IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultApproveBy.Cost:
                    ApproveCost = true;
                    break;

                default:
                    ApproveBoth = true;
                    break;
            }

            switch (App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultIncludeTransactionType)
            {
                case IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultIncludeTransactionType.Time:
                    IncludeTransactionTypeTime = true;
                    break;

                case IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultIncludeTransactionType.Expense:
                    IncludeTransactionTypeExpense = true;
                    break;

                default:
                    IncludeTransactionTypeAll = true;
                    break;
            }

            switch (App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultViewHierarchyBy)
            {
                case IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.HierarchyType.Task:
                    ViewHierarchyByTask = true;
                    break;

                default:
                    ViewHierarchyByUser = true;
                    break;
            }

            SelectedHierarchyNodeChangedCommand = new DelegateCommand<object>(SelectedHierarchyNodeChangedCommandExecute);
        }

        public SortableObservableCollection<Transaction> ActiveTransactions { get; private set; }
        public PagedCollectionView ActiveTransactionsView { get; private set; }

        /// <summary>
        /// Radio-style: assigning false is ignored and assigning true again does nothing; only a
        /// real switch pushes the new type to every stored node and raises all three sibling
        /// notifications.
        /// </summary>
        public bool ApproveBilling
        {
            get { return approveTypeField == ApproveType.Billing; }
            set
            {
                if (value && !ApproveBilling)
                {
                    approveTypeField = ApproveType.Billing;
                    UpdateApproveType();

                    OnPropertyChanged("ApproveBilling");
                    OnPropertyChanged("ApproveBoth");
                    OnPropertyChanged("ApproveCost");
                }
            }
        }

        public bool ApproveBoth
        {
            get { return approveTypeField == ApproveType.Both; }
            set
            {
                if (value && !ApproveBoth)
                {
                    approveTypeField = ApproveType.Both;
                    UpdateApproveType();

                    OnPropertyChanged("ApproveBilling");
                    OnPropertyChanged("ApproveBoth");
                    OnPropertyChanged("ApproveCost");
                }
            }
        }

        public bool ApproveCost
        {
            get { return approveTypeField == ApproveType.Cost; }
            set
            {
                if (value && !ApproveCost)
                {
                    approveTypeField = ApproveType.Cost;
                    UpdateApproveType();

                    OnPropertyChanged("ApproveBilling");
                    OnPropertyChanged("ApproveBoth");
                    OnPropertyChanged("ApproveCost");
                }
            }
        }

        /// <summary>
        /// Sum of CostExtendedAmount over active expense transactions whose CostApproved is set;
        /// only UpdateTotals assigns it.
        /// </summary>
        public decimal ApprovedExpenseAmount
        {
            get { return approvedExpenseAmountField; }
            private set
            {
                if (value != ApprovedExpenseAmount)
                {
                    approvedExpenseAmountField = value;

                    OnPropertyChanged("ApprovedExpenseAmount");
                }
            }
        }

        /// <summary>
        /// Sum of CostQuantity, not a money amount, over active time transactions whose
        /// CostApproved is set.
        /// </summary>
        public decimal ApprovedTimeAmount
        {
            get { return approvedTimeAmountField; }
            private set
            {
                if (value != ApprovedTimeAmount)
                {
                    approvedTimeAmountField = value;

                    OnPropertyChanged("ApprovedTimeAmount");
                }
            }
        }

        /// <summary>
        /// Each change re-runs CheckDateRange, which validates the pair and refilters every node.
        /// </summary>
        public DateTime? DateRangeEnd
        {
            get { return dateRangeEnd; }
            set
            {
                if (value != dateRangeEnd)
                {
                    dateRangeEnd = value;

                    OnPropertyChanged("DateRangeEnd");

                    CheckDateRange();
                }
            }
        }

        public DateTime? DateRangeStart
        {
            get { return dateRangeStart; }
            set
            {
                if (value != dateRangeStart)
                {
                    dateRangeStart = value;

                    OnPropertyChanged("DateRangeStart");

                    CheckDateRange();
                }
            }
        }

        /// <summary>
        /// True when any top-level node reports BranchHasActiveTransactions; an empty hierarchy
        /// gives false.
        /// </summary>
        public bool HasTransactions { get { return HierarchyNodes.Count(n => n.BranchHasActiveTransactions) > 0; } }

        public SortableObservableCollection<HierarchyNode> HierarchyNodes { get; private set; }

        /// <summary>
        /// Private setter also notifies ShowOriginating and ShowVendorInvoiceNumber, because both
        /// depend on whether expenses are included.
        /// </summary>
        public IncludeTransactionType IncludeTransactionType
        {
            get { return includeTransactionTypeField; }
            private set
            {
                if (value != IncludeTransactionType)
                {
                    includeTransactionTypeField = value;

                    OnPropertyChanged("IncludeTransactionType");
                    OnPropertyChanged("ShowOriginating");
                    OnPropertyChanged("ShowVendorInvoiceNumber");
                }
            }
        }

        /// <summary>
        /// Radio-style like the approve properties: a real switch refilters every node through
        /// SetActiveTransactions and rebuilds the selected node's list.
        /// </summary>
        public bool IncludeTransactionTypeAll
        {
            get { return IncludeTransactionType == IncludeTransactionType.All; }
            set
            {
                if (value && !IncludeTransactionTypeAll)
                {
                    IncludeTransactionType = IncludeTransactionType.All;

                    OnPropertyChanged("IncludeTransactionTypeAll");
                    OnPropertyChanged("IncludeTransactionTypeExpense");
                    OnPropertyChanged("IncludeTransactionTypeTime");

                    SetActiveTransactions();
                }
            }
        }

        public bool IncludeTransactionTypeExpense
        {
            get { return IncludeTransactionType == IncludeTransactionType.Expense; }
            set
            {
                if (value && !IncludeTransactionTypeExpense)
                {
                    IncludeTransactionType = IncludeTransactionType.Expense;

                    OnPropertyChanged("IncludeTransactionTypeAll");
                    OnPropertyChanged("IncludeTransactionTypeExpense");
                    OnPropertyChanged("IncludeTransactionTypeTime");

                    SetActiveTransactions();
                }
            }
        }

        public bool IncludeTransactionTypeTime
        {
            get { return IncludeTransactionType == IncludeTransactionType.Time; }
            set
            {
                if (value && !IncludeTransactionTypeTime)
                {
                    IncludeTransactionType = IncludeTransactionType.Time;

                    OnPropertyChanged("IncludeTransactionTypeAll");
                    OnPropertyChanged("IncludeTransactionTypeExpense");
                    OnPropertyChanged("IncludeTransactionTypeTime");

                    SetActiveTransactions();
                }
            }
        }

        /// <summary>
        /// Text depends on RetrievingTransactions, so that setter also raises this property's
        /// notification.
        /// </summary>
        public string NoTransactionsMessage { get { return RetrievingTransactions ? "Working..." : "No Transactions"; } }

        public bool RetrievingTransactions
        {
            get { return retrievingTransactionsField; }
            set
            {
                if (value != RetrievingTransactions)
                {
                    retrievingTransactionsField = value;

                    OnPropertyChanged("RetrievingTransactions");
                    OnPropertyChanged("NoTransactionsMessage");
                }
            }
        }

        /// <summary>
        /// Selecting a node replaces ActiveTransactions with its active transactions. If any of its
        /// transactions, filtered out or not, lacks details, it requests them by node number using
        /// the current view. A null node leaves the list empty, and the totals drop to zero.
        /// </summary>
        public HierarchyNode SelectedHierarchyNode
        {
            get { return selectedHierarchyNodeField; }
            set
            {
                if (value != SelectedHierarchyNode)
                {
                    selectedHierarchyNodeField = value;

                    OnPropertyChanged("SelectedHierarchyNode");

                    ActiveTransactions.Clear();

                    if (SelectedHierarchyNode != null)
                    {
                        ActiveTransactions.AddRange(SelectedHierarchyNode.ActiveTransactions);

                        if (SelectedHierarchyNode.Transactions.Any(t => !t.DetailsRetrieved))
                        {
                            GetTransactionBy getTransactionBy;

                            switch (ViewHierarchyBy)
                            {
                                case ViewHierarchyBy.Task:
                                    getTransactionBy = GetTransactionBy.ApprovalTaskNumber;
                                    break;

                                case ViewHierarchyBy.User:
                                    getTransactionBy = GetTransactionBy.ApprovalUserNumber;
                                    break;

                                // A view value other than Task or User returns here, before
                                // UpdateTotals runs.
                                default:
                                    return;
                            }

                            mainViewModel.GetTransactionDetails(getTransactionBy, SelectedHierarchyNode.NodeNumber, null);
                        }
                    }

                    UpdateTotals();
                }
            }
        }

        /// <summary>
        /// Bound to the tree's selection change; see SelectedHierarchyNodeChangedCommandExecute for
        /// which parameters take effect.
        /// </summary>
        public DelegateCommand<object> SelectedHierarchyNodeChangedCommand { get; private set; }

        public Transaction SelectedTransaction
        {
            get { return selectedTransactionField; }
            set
            {
                if (value != SelectedTransaction)
                {
                    selectedTransactionField = value;

                    OnPropertyChanged("SelectedTransaction");
                    OnPropertyChanged("SelectedTransactionView");
                }
            }
        }

        /// <summary>
        /// Null when nothing is selected; otherwise the transaction's own ApprovalView, which
        /// UpdateTotals writes CurrencySum into.
        /// </summary>
        public TransactionViewModel SelectedTransactionView { get { return SelectedTransaction != null ? SelectedTransaction.ApprovalView : null; } }

        /// <summary>
        /// Shown only when expenses are included (All or Expense) and the user's display default
        /// allows it. ApprovalDisplayOptionsChanged re-raises it after those defaults change.
        /// </summary>
        public bool ShowOriginating
        {
            get
            {
                return (IncludeTransactionTypeAll || IncludeTransactionTypeExpense) &&
                       App.Data.LoginUser.UserDefaults.ApprovalDefaults.DisplayOriginating;
            }
        }

        public bool ShowVendorInvoiceNumber
        {
            get
            {
                return (IncludeTransactionTypeAll || IncludeTransactionTypeExpense) &&
                       App.Data.LoginUser.UserDefaults.ApprovalDefaults.DisplayVendorInvoiceNumber;
            }
        }

        /// <summary>
        /// Sum of CostExtendedAmount over all active expense transactions, approved or not. For
        /// example, two expenses of 40 and 60 with only the first cost-approved give 100 here and
        /// 40 in ApprovedExpenseAmount.
        /// </summary>
        public decimal TotalExpenseAmount
        {
            get { return totalExpenseAmountField; }
            private set
            {
                if (value != TotalExpenseAmount)
                {
                    totalExpenseAmountField = value;

                    OnPropertyChanged("TotalExpenseAmount");
                }
            }
        }

        public decimal TotalTimeAmount
        {
            get { return totalTimeAmountField; }
            private set
            {
                if (value != TotalTimeAmount)
                {
                    totalTimeAmountField = value;

                    OnPropertyChanged("TotalTimeAmount");
                }
            }
        }

        /// <summary>
        /// Private setter only records the view; the public ViewHierarchyByTask and
        /// ViewHierarchyByUser setters also rebuild the displayed nodes.
        /// </summary>
        public ViewHierarchyBy ViewHierarchyBy
        {
            get { return viewHierarchyByField; }
            private set
            {
                if (value != ViewHierarchyBy)
                {
                    viewHierarchyByField = value;

                    OnPropertyChanged("ViewHierarchyBy");
                }
            }
        }

        /// <summary>
        /// Unlike the other radio-style properties, this one has no check for the current value, so
        /// setting true again still rebuilds HierarchyNodes. False is ignored.
        /// </summary>
        public bool ViewHierarchyByTask
        {
            get { return ViewHierarchyBy == ViewHierarchyBy.Task; }
            set
            {
                if (value)
                {
                    ViewHierarchyBy = ViewHierarchyBy.Task;

                    OnPropertyChanged("ViewHierarchyByTask");
                    OnPropertyChanged("ViewHierarchyByUser");

                    SetHierarchyNodes();
                }
            }
        }

        public bool ViewHierarchyByUser
        {
            get { return ViewHierarchyBy == ViewHierarchyBy.User; }
            set
            {
                if (value)
                {
                    ViewHierarchyBy = ViewHierarchyBy.User;

                    OnPropertyChanged("ViewHierarchyByTask");
                    OnPropertyChanged("ViewHierarchyByUser");

                    SetHierarchyNodes();
                }
            }
        }

        /// <summary>
        /// Passes a null property name to AddError, so the error is recorded against the object
        /// rather than a single property.
        /// </summary>
        public void AddObjectError(string error)
        {
            AddError(null, error);
        }

        /// <summary>
        /// Replaces the stored task hierarchy; null leaves it empty. The displayed nodes do not
        /// change until SetHierarchyNodes is called.
        /// </summary>
        public void AddTaskHierarchy(IEnumerable<HierarchyNode> taskHierarchyNodes)
        {
            taskHierarchyNodesField.Clear();

            if (taskHierarchyNodes != null)
            {
                foreach (HierarchyNode hierarchyNode in taskHierarchyNodes)
                {
                    taskHierarchyNodesField.Add(hierarchyNode);
                }
            }
        }

        public void AddUserHierarchy(IEnumerable<HierarchyNode> userHierarchyNodes)
        {
            userHierarchyNodesField.Clear();

            if (userHierarchyNodes != null)
            {
                foreach (HierarchyNode hierarchyNode in userHierarchyNodes)
                {
                    userHierarchyNodesField.Add(hierarchyNode);
                }
            }
        }

        /// <summary>
        /// Call after the user's approval display defaults change, since ShowOriginating and
        /// ShowVendorInvoiceNumber read them directly.
        /// </summary>
        public void ApprovalDisplayOptionsChanged()
        {
            OnPropertyChanged("ShowOriginating");
            OnPropertyChanged("ShowVendorInvoiceNumber");
        }

        /// <summary>
        /// Empties both stored hierarchies and clears errors, so HierarchyNodes is rebuilt empty.
        /// The null notification lets bindings that treat a null name as all properties re-read
        /// everything.
        /// </summary>
        public void Refresh()
        {
            userHierarchyNodesField.Clear();
            taskHierarchyNodesField.Clear();

            RemoveErrors();

            SetHierarchyNodes();

            OnPropertyChanged(null);
        }

        public void RemoveObjectError(string error)
        {
            RemoveError(null, error);
        }

        /// <summary>
        /// Rebuilds the displayed roots from the stored hierarchy that matches ViewHierarchyBy. It
        /// then reapplies the approve type and the transaction filter, so the nodes shown match the
        /// current settings.
        /// </summary>
        public void SetHierarchyNodes()
        {
            // Finds the first node flagged IsSelected anywhere under the current roots by
            // following each node's Nodes through Traverse, before Clear discards them.
            HierarchyNode selectedHierarchyNode = HierarchyNodes.Traverse(n => n.Nodes).FirstOrDefault(n => n.IsSelected);
            HierarchyNodes.Clear();

            // The remembered node's IsSelected is set true again after Clear, so a node object
            // that is still present in the rebuilt collection keeps its selected flag.
            if (selectedHierarchyNode != null) selectedHierarchyNode.IsSelected = true;

            // A view value other than Task or User leaves HierarchyNodes empty.
            switch (ViewHierarchyBy)
            {
                case ViewHierarchyBy.Task:
                    HierarchyNodes.AddRange(taskHierarchyNodesField);
                    break;

                case ViewHierarchyBy.User:
                    HierarchyNodes.AddRange(userHierarchyNodesField);
                    break;
            }

            // Approve type is pushed to both stored hierarchies before filtering, so nodes in the
            // view that is not shown are also up to date.
            UpdateApproveType();
            SetActiveTransactions();

            OnPropertyChanged("HierarchyNodes");
            OnPropertyChanged("HasTransactions");
        }

        /// <summary>
        /// Must be called when the view goes away; otherwise the item subscription made in the
        /// constructor stays in place.
        /// </summary>
        public void ViewDisposed()
        {
            ActiveTransactions.ItemPropertyChanged -= ActiveTransactions_PropertyChanged;
        }

        /// <summary>
        /// Totals are recomputed only when ApprovedState changes or the name is null or blank,
        /// which by convention means all properties changed. Other item property changes leave the
        /// totals as they are.
        /// </summary>
        private void ActiveTransactions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("ApprovedState", StringComparison.Ordinal))
            {
                UpdateTotals();
            }
        }

        /// <summary>
        /// Resets the effective bounds first, so an inverted range leaves them unbounded. For
        /// example, start on the 10th and end on the 5th records the error on DateRangeEnd and
        /// shows every date. An equal start and end is valid because the test is strictly less
        /// than. A missing side stays unbounded. Either way the nodes are refiltered.
        /// </summary>
        private void CheckDateRange()
        {
            effectiveStartDate = DateTime.MinValue;
            effectiveEndDate = DateTime.MaxValue;

            if (DateRangeStart.HasValue && DateRangeEnd.HasValue && DateRangeEnd.Value < DateRangeStart.Value)
            {
                AddError("DateRangeEnd", ApprovalViewModel.DataErrorMessages.InvalidDateRange);
            }
            else
            {
                RemoveError("DateRangeEnd", ApprovalViewModel.DataErrorMessages.InvalidDateRange);

                if (DateRangeStart.HasValue) effectiveStartDate = DateRangeStart.Value;
                if (DateRangeEnd.HasValue) effectiveEndDate = DateRangeEnd.Value;
            }

            SetActiveTransactions();
        }

        /// <summary>
        /// Only a SelectedItemChangedCommandParameter whose NewValue is a HierarchyNode or null
        /// changes the selection; any other parameter or value is ignored and the current node
        /// stays selected.
        /// </summary>
        private void SelectedHierarchyNodeChangedCommandExecute(object parameter)
        {
            SelectedItemChangedCommandParameter selectedItemChangedCommandParameter = parameter as SelectedItemChangedCommandParameter;

            if (selectedItemChangedCommandParameter != null && (selectedItemChangedCommandParameter.NewValue is HierarchyNode || selectedItemChangedCommandParameter.NewValue == null))
            {
                SelectedHierarchyNode = selectedItemChangedCommandParameter.NewValue as HierarchyNode;
            }
        }

        /// <summary>
        /// Maps the include type to two flags. All gives time and expenses, Time gives time only,
        /// Expense gives expenses only. Each top-level node then filters with these flags and the
        /// effective date bounds. Afterwards the selected node's list is copied again and details
        /// are requested the same way as when a node is selected.
        /// </summary>
        private void SetActiveTransactions()
        {
            bool includeTime = IncludeTransactionTypeAll || IncludeTransactionTypeTime;
            bool includeExpenses = IncludeTransactionTypeAll || IncludeTransactionTypeExpense;

            foreach (HierarchyNode hierarchyNode in HierarchyNodes)
            {
                hierarchyNode.SetActiveTransactions(includeTime, includeExpenses, effectiveStartDate, effectiveEndDate);
            }

            if (SelectedHierarchyNode != null)
            {
                ActiveTransactions.Clear();
                ActiveTransactions.AddRange(SelectedHierarchyNode.ActiveTransactions);

                if (SelectedHierarchyNode.Transactions.Any(t => !t.DetailsRetrieved))
                {
                    GetTransactionBy getTransactionBy;

                    switch (ViewHierarchyBy)
                    {
                        case ViewHierarchyBy.Task:
                            getTransactionBy = GetTransactionBy.ApprovalTaskNumber;
                            break;

                        case ViewHierarchyBy.User:
                            getTransactionBy = GetTransactionBy.ApprovalUserNumber;
                            break;

                        // Returning here skips both UpdateTotals and the HasTransactions
                        // notification below.
                        default:
                            return;
                    }

                    mainViewModel.GetTransactionDetails(getTransactionBy, SelectedHierarchyNode.NodeNumber, null);
                }
            }

            UpdateTotals();

            OnPropertyChanged("HasTransactions");
        }

        /// <summary>
        /// Sets the approve type on the top-level nodes of both stored hierarchies, not on
        /// HierarchyNodes, so the hidden view gets it as well.
        /// </summary>
        private void UpdateApproveType()
        {
            foreach (HierarchyNode hierarchyNode in userHierarchyNodesField)
            {
                hierarchyNode.ApproveType = approveTypeField;
            }

            foreach (HierarchyNode hierarchyNode in taskHierarchyNodesField)
            {
                hierarchyNode.ApproveType = approveTypeField;
            }
        }

        /// <summary>
        /// The two filtered queries are lazy, so each Sum and All below re-reads ActiveTransactions
        /// as it stands at that moment. Totals cover every active transaction of the chosen type,
        /// while the approved totals keep only those with CostApproved.
        /// </summary>
        private void UpdateTotals()
        {
            var activeExpenses = ActiveTransactions.Where(t => t.TransactionType == TransactionType.Expense);
            var activeTime = ActiveTransactions.Where(t => t.TransactionType == TransactionType.Time);

            ApprovedExpenseAmount = activeExpenses.Where(t => t.CostApproved).Sum(t => t.CostExtendedAmount);
            ApprovedTimeAmount = activeTime.Where(t => t.CostApproved).Sum(t => t.CostQuantity);

            TotalExpenseAmount = activeExpenses.Sum(t => t.CostExtendedAmount);
            TotalTimeAmount = activeTime.Sum(t => t.CostQuantity);

            // Per-currency sums are written only once every active expense has its details. If any
            // expense still lacks them, the existing CurrencySum values are left as they are.
            if (activeExpenses.All(t => t.DetailsRetrieved))
            {
                // Groups active expenses by non-blank CurrencyId and sums
                // OriginatingExpenseAmount. For example, USD 10 and USD 15 plus EUR 5 give 25 on
                // each USD expense and 5 on the EUR one. Expenses with a blank currency are
                // skipped, and their CurrencySum is not changed.
                var activeCurrencies =
                    from transaction in activeExpenses
                    where !string.IsNullOrWhiteSpace(transaction.CurrencyId)
                    group transaction by transaction.CurrencyId
                    into currency
                    select new
                    {
                        currency.Key,
                        Sum = currency.Sum(t => t.OriginatingExpenseAmount)
                    };

                foreach (var currency in activeCurrencies)
                {
                    foreach (var transaction in activeExpenses.Where(t => t.CurrencyId == currency.Key))
                    {
                        transaction.ApprovalView.CurrencySum = currency.Sum;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the message text for validation errors; InvalidDateRange is the text
        /// CheckDateRange adds to and removes from DateRangeEnd.
        /// </summary>
        private static class DataErrorMessages
        {
            #region Error message templates

            public const string InvalidDateRange = "End date cannot be earlier than the start date";

            #endregion Error message templates
        }
    }
}
