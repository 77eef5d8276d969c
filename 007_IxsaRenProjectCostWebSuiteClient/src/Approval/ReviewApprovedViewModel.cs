/*
 * Backs a view of already approved transactions arranged in a task hierarchy or a user hierarchy.
 * Each node's transactions are filtered by type and date range. The hierarchy choice, the three
 * type flags and the date range are all user settings, and each change reapplies the filter
 * through SetActiveTransactions. That method pushes the filter into every top-level node and
 * reloads ActiveTransactions from the selected node. If that node still has transactions without
 * details, MainViewModel is asked to fetch them by task or user number. Hierarchies are cached
 * through AddTaskHierarchy/AddUserHierarchy and shown through SetHierarchyNodes. The login user's
 * approval defaults pick the initial type and hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows.Data;

using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;


namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public class ReviewApprovedViewModel : Observable
    {
        public ReviewApprovedViewModel(MainViewModel mainViewModel)
        {
            this.mainViewModel = mainViewModel;

            userHierarchyNodesField = new System.Collections.ObjectModel.Collection<HierarchyNode>();
            taskHierarchyNodesField = new System.Collections.ObjectModel.Collection<HierarchyNode>();

            // The paged view sorts by date, then number, so the order in which transactions are
            // added does not affect display.
            ActiveTransactions = new SortableObservableCollection<Transaction>();
            ActiveTransactionsView = new PagedCollectionView(ActiveTransactions);

            ActiveTransactionsView.SortDescriptions.Add(new System.ComponentModel.SortDescription("TransactionDate", System.ComponentModel.ListSortDirection.Ascending));
            ActiveTransactionsView.SortDescriptions.Add(new System.ComponentModel.SortDescription("TransactionNumber", System.ComponentModel.ListSortDirection.Ascending));

            HierarchyNodes = new SortableObservableCollection<HierarchyNode>();

            // An open range lets every date through until the user enters one.
            effectiveStartDate = DateTime.MinValue;
            effectiveEndDate = DateTime.MaxValue;

            // Setting a flag here also runs SetActiveTransactions, which has no nodes to touch
            // yet.
            switch (App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultIncludeTransactionType)
            {
                case DataContracts.Approval.DefaultIncludeTransactionType.Time:
                    IncludeTransactionTypeTime = true;
                    break;
                case DataContracts.Approval.DefaultIncludeTransactionType.Expense:
                    IncludeTransactionTypeExpense = true;
                    break;
                default:
                    IncludeTransactionTypeAll = true;
                    break;
            }

            // This setter rebuilds HierarchyNodes from the still-empty cache, leaving the list
            // empty until hierarchies are added.
            switch (App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultViewHierarchyBy)
            {
                case DataContracts.Approval.HierarchyType.Task:
                    ViewHierarchyByTask = true;
                    break;
                default:
                    ViewHierarchyByUser = true;
                    break;
            }

            SelectedHierarchyNodeChangedCommand = new DelegateCommand<object>(SelectedHierarchyNodeChangedCommandExecute);
        }

        private Nullable<DateTime> dateRangeEnd;
        private Nullable<DateTime> dateRangeStart;
        /// <summary>
        /// The range actually used for filtering; it stays MinValue..MaxValue while the entered
        /// range is reversed.
        /// </summary>
        private DateTime effectiveEndDate;
        private DateTime effectiveStartDate;
        private IncludeTransactionType includeTransactionTypeField;
        private MainViewModel mainViewModel;
        private bool retrievingTransactionsField;
        private HierarchyNode selectedHierarchyNodeField;
        private Transaction selectedTransactionField;
        /// <summary>
        /// Caches filled by AddTaskHierarchy/AddUserHierarchy; HierarchyNodes shows one of them
        /// according to ViewHierarchyBy.
        /// </summary>
        private System.Collections.ObjectModel.Collection<HierarchyNode> taskHierarchyNodesField;
        private System.Collections.ObjectModel.Collection<HierarchyNode> userHierarchyNodesField;
        private ViewHierarchyBy viewHierarchyByField;

        public SortableObservableCollection<Transaction> ActiveTransactions { get; private set; }


        public PagedCollectionView ActiveTransactionsView { get; private set; }


        public Nullable<DateTime> DateRangeEnd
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

        public Nullable<DateTime> DateRangeStart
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
        /// Only the top-level nodes in HierarchyNodes are tested here.
        /// </summary>
        public bool HasTransactions
        {
            get { return (HierarchyNodes.Where(n => n.BranchHasActiveTransactions)).Count() > 0; }
        }

        public SortableObservableCollection<HierarchyNode> HierarchyNodes { get; private set; }
        
        public IncludeTransactionType IncludeTransactionType
        {
            get { return includeTransactionTypeField; }
            // Raises only its own notification; the three flag setters raise the flag
            // notifications themselves.
            private set
            {
                if (value != this.IncludeTransactionType)
                {
                    includeTransactionTypeField = value;
                    OnPropertyChanged("IncludeTransactionType");
                }
            }
        }

        /// <summary>
        /// The three flags behave like radio buttons: setting false is ignored, and only true on an
        /// unset flag switches the type and reapplies the filter.
        /// </summary>
        public bool IncludeTransactionTypeAll
        {
            get { return this.IncludeTransactionType == IncludeTransactionType.All; }
            set
            {
                if (value && !IncludeTransactionTypeAll)
                {
                    this.IncludeTransactionType = IncludeTransactionType.All;
                    OnPropertyChanged("IncludeTransactionTypeAll");
                    OnPropertyChanged("IncludeTransactionTypeExpense");
                    OnPropertyChanged("IncludeTransactionTypeTime");

                    SetActiveTransactions();
                }
            }
        }

        public bool IncludeTransactionTypeExpense
        {
            get { return this.IncludeTransactionType == IncludeTransactionType.Expense; }
            set
            {
                if (value && !IncludeTransactionTypeExpense)
                {
                    this.IncludeTransactionType = IncludeTransactionType.Expense;
                    OnPropertyChanged("IncludeTransactionTypeAll");
                    OnPropertyChanged("IncludeTransactionTypeExpense");
                    OnPropertyChanged("IncludeTransactionTypeTime");

                    SetActiveTransactions();
                }
            }
        }

        public bool IncludeTransactionTypeTime
        {
            get { return this.IncludeTransactionType == IncludeTransactionType.Time; }
            set
            {
                if (value && !IncludeTransactionTypeTime)
                {
                    this.IncludeTransactionType = IncludeTransactionType.Time;
                    OnPropertyChanged("IncludeTransactionTypeAll");
                    OnPropertyChanged("IncludeTransactionTypeExpense");
                    OnPropertyChanged("IncludeTransactionTypeTime");

                    SetActiveTransactions();
                }
            }
        }

        public string NoTransactionsMessage
        {
            // Changes with RetrievingTransactions, whose setter raises this notification too.
            get { return (RetrievingTransactions ? "Retrieving . . ." : "No Transactions"); }
        }

        public bool RetrievingTransactions
        {
            get
            {
                return retrievingTransactionsField;
            }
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

        public HierarchyNode SelectedHierarchyNode
        {
            get { return selectedHierarchyNodeField; }
            // Reloads ActiveTransactions from the new node, or leaves it empty for null. Details
            // are requested only when some transaction lacks them.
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
                            GetTransactionBy getBy;
                            // The request key depends on the hierarchy shown; any other hierarchy
                            // value skips the request.
                            switch (this.ViewHierarchyBy)
                            {
                                case ViewHierarchyBy.Task:
                                    getBy = GetTransactionBy.ReviewApprovedTaskNumber;
                                    break;
                                case ViewHierarchyBy.User:
                                    getBy = GetTransactionBy.ReviewApprovedUserNumber;
                                    break;
                                default:
                                    return;
                            }

                            mainViewModel.GetTransactionDetails(getBy, SelectedHierarchyNode.NodeNumber, null);
                        }
                    }
                }
            }
        }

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
                    // SelectedTransactionView is derived from SelectedTransaction, so its
                    // notification is raised here.
                    OnPropertyChanged("SelectedTransactionView");
                }
            }
        }

        public TransactionViewModel SelectedTransactionView
        {
            get { return (SelectedTransaction == null ? null : SelectedTransaction.ReviewApprovedView); }
        }

        public ViewHierarchyBy ViewHierarchyBy
        {
            get { return viewHierarchyByField; }
            private set
            {
                if (value != this.ViewHierarchyBy)
                {
                    viewHierarchyByField = value;
                    OnPropertyChanged("ViewHierarchyBy");
                }
            }
        }

        public bool ViewHierarchyByTask
        {
            get { return this.ViewHierarchyBy == ViewHierarchyBy.Task; }
            // Unlike the type flags, any true value rebuilds the node list, even when Task is
            // already selected.
            set
            {
                if (value)
                {
                    this.ViewHierarchyBy = ViewHierarchyBy.Task;
                    OnPropertyChanged("ViewHierarchyByTask");
                    OnPropertyChanged("ViewHierarchyByUser");

                    SetHierarchyNodes();
                }
            }
        }

        public bool ViewHierarchyByUser
        {
            get { return this.ViewHierarchyBy == ViewHierarchyBy.User; }
            set
            {
                if (value)
                {
                    this.ViewHierarchyBy = ViewHierarchyBy.User;
                    OnPropertyChanged("ViewHierarchyByTask");
                    OnPropertyChanged("ViewHierarchyByUser");

                    SetHierarchyNodes();
                }
            }
        }

        /// <summary>
        /// Replaces the cached task hierarchy, and null leaves it empty; the displayed nodes change
        /// only on the next SetHierarchyNodes.
        /// </summary>
        public void AddTaskHierarchy(IEnumerable<HierarchyNode> taskHierarchyNodes)
        {
            taskHierarchyNodesField.Clear();

            if (taskHierarchyNodes != null)
            {
                foreach (var hierarchyNode in taskHierarchyNodes)
                    taskHierarchyNodesField.Add(hierarchyNode);
            }
        }

        public void AddUserHierarchy(IEnumerable<HierarchyNode> userHierarchyNodes)
        {
            userHierarchyNodesField.Clear();

            if (userHierarchyNodes != null)
            {
                foreach (var hierarchyNode in userHierarchyNodes)
                    userHierarchyNodesField.Add(hierarchyNode);
            }
        }

        public bool CanLeave()
        {
            return true;
        }

        /// <summary>
        /// Both caches are emptied, so the node list stays empty until new hierarchies are added
        /// and SetHierarchyNodes runs again.
        /// </summary>
        public void Refresh()
        {
            userHierarchyNodesField.Clear();
            taskHierarchyNodesField.Clear();

            RemoveErrors();

            SetHierarchyNodes();

            // A null property name is the INotifyPropertyChanged way of saying every property may
            // have changed.
            OnPropertyChanged(null);
        }

        /// <summary>
        /// Swaps the displayed roots for the cached hierarchy matching ViewHierarchyBy, then
        /// reapplies the current filter to them.
        /// </summary>
        public void SetHierarchyNodes()
        {
            // Searches the whole displayed tree, not just the roots, for the node flagged
            // IsSelected. Its flag is set again after the clear.
            var selectedNode = HierarchyNodes.Traverse(n => n.Nodes).FirstOrDefault(n => n.IsSelected);

            HierarchyNodes.Clear();

            if (selectedNode != null)
                selectedNode.IsSelected = true;           

            switch (this.ViewHierarchyBy)
            {
                case ViewHierarchyBy.Task:
                    HierarchyNodes.AddRange(taskHierarchyNodesField);
                    break;
                case ViewHierarchyBy.User:
                    HierarchyNodes.AddRange(userHierarchyNodesField);
                    break;
                // Any other hierarchy value leaves the list empty.
                default:
                    break;
            }

            SetActiveTransactions();

            OnPropertyChanged("HierarchyNodes");
            OnPropertyChanged("HasTransactions");
        }

        public void AddObjectError(string error)
        {
            // A null property name records the error against the object as a whole rather than one
            // field.
            AddError(null, error);
        }

        public void RemoveObjectError(string error)
        {
            RemoveError(null, error);
        }

        public void ViewDisposed()
        {
        }

        /// <summary>
        /// A reversed range puts an error on DateRangeEnd and drops date filtering. Otherwise the
        /// error is removed and whichever ends are set are applied. For example, with only a start
        /// set, the effective range runs from that start to MaxValue.
        /// </summary>
        private void CheckDateRange()
        {
            effectiveStartDate = DateTime.MinValue;
            effectiveEndDate = DateTime.MaxValue;

            if (DateRangeStart != null && DateRangeEnd != null && DateRangeEnd < DateRangeStart)
            {
                AddError("DateRangeEnd", DataErrorMessages.InvalidDateRange);
            }
            else
            {
                RemoveError("DateRangeEnd", DataErrorMessages.InvalidDateRange);

                if (DateRangeStart != null)
                    effectiveStartDate = DateRangeStart.Value;

                if (DateRangeEnd != null)
                    effectiveEndDate = DateRangeEnd.Value;
            }

            SetActiveTransactions();
        }

        private void SelectedHierarchyNodeChangedCommandExecute(object parameter)
        {
            // Values that are neither a HierarchyNode nor null are ignored, and null clears the
            // selection.
            var args = parameter as SelectedItemChangedCommandParameter;

            if (args != null)
            {
                if (args.NewValue is HierarchyNode || args.NewValue == null)
                    SelectedHierarchyNode = args.NewValue as HierarchyNode;
            }
        }

        private void SetActiveTransactions()
        {
            // Time is included for All or Time, and expense for All or Expense; e.g. Expense
            // passes (false, true). Only top-level nodes are called directly.
            foreach (var hierarchyNode in HierarchyNodes)
                hierarchyNode.SetActiveTransactions(this.IncludeTransactionTypeAll || this.IncludeTransactionTypeTime, this.IncludeTransactionTypeAll || this.IncludeTransactionTypeExpense, this.effectiveStartDate, this.effectiveEndDate);

            if (SelectedHierarchyNode != null)
            {
                ActiveTransactions.Clear();
                ActiveTransactions.AddRange(SelectedHierarchyNode.ActiveTransactions);

                // Same detail request as in the SelectedHierarchyNode setter, run again because
                // the filter may have changed.
                if (SelectedHierarchyNode.Transactions.Any(t => !t.DetailsRetrieved))
                {
                    GetTransactionBy getBy;
                    switch (this.ViewHierarchyBy)
                    {
                        case ViewHierarchyBy.Task:
                            getBy = GetTransactionBy.ReviewApprovedTaskNumber;
                            break;
                        case ViewHierarchyBy.User:
                            getBy = GetTransactionBy.ReviewApprovedUserNumber;
                            break;
                        default:
                            return;
                    }

                    mainViewModel.GetTransactionDetails(getBy, SelectedHierarchyNode.NodeNumber, null);
                }
            }

            OnPropertyChanged("HasTransactions");
        }

        #region Private Classes

        /// <summary>
        /// One shared message lets RemoveError match exactly the text that AddError recorded.
        /// </summary>
        private static class DataErrorMessages
        {
            public const string InvalidDateRange = "End date cannot be earlier than the start date";
        }

        #endregion
    }
}
