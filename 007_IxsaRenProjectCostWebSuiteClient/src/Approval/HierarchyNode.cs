/*
 * Wraps a hierarchy node data contract in a bindable tree node that holds child nodes and
 * transactions, filters transactions into an active set, and rolls approval and error state up the
 * tree. Each node summarises its active transactions in activeTransactionsApprovedState and its
 * children in nodesApprovedState, then merges the two into ApprovedState. A change to
 * ApprovedState raises PropertyChanged, which the parent handles, so recomputation climbs toward
 * the root. ApproveType and DisplayBy travel the other way, pushed down recursively by their
 * setters. ActiveTransactions stays empty until SetActiveTransactions runs, so approval commands
 * and checkbox states depend on calling it first.
 */
using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;
namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    using DataContracts.Approval;

    using Shared.Extensions;

    public class HierarchyNode : Observable, IEquatable<HierarchyNode>
    {
        /// <summary>
        /// Starts as Both. The setter copies any change down to every transaction and every child
        /// node.
        /// </summary>
        private ApproveType approveTypeField;
        private bool branchHasActiveTransactions;
        private bool branchHasErrors;
        private SortableObservableCollection<HierarchyNode> childHierarchyNodesField;
        private bool hasActiveTransactions;
        /// <summary>
        /// Computed once in the constructor and never changed. It is the only input to Equals and
        /// GetHashCode, so two wrappers built from contracts with the same four key fields compare
        /// equal.
        /// </summary>
        private readonly string hierarchyNodeKey;
        /// <summary>
        /// The wrapped contract. Most read-only properties forward to it, and the implicit
        /// conversion back returns this same instance.
        /// </summary>
        private DataContracts.Approval.HierarchyNode hierarchyNodeField;
        private bool isExpanded;
        private bool isSelected;
        private ApprovedState approvedStateField;
        private DisplayBy displayBy;
        /// <summary>
        /// Summary of ActiveTransactions only. It drives HeaderIsChecked and feeds
        /// UpdateApprovedState.
        /// </summary>
        private ApprovedState activeTransactionsApprovedState;
        /// <summary>
        /// Summary of the children's ApprovedState values. It raises no notification and is read
        /// only by UpdateApprovedState.
        /// </summary>
        private ApprovedState nodesApprovedState;

        /// <summary>
        /// Private, so the only way to create a node is the implicit conversion from the contract
        /// type, which screens out null first.
        /// </summary>
        private HierarchyNode(DataContracts.Approval.HierarchyNode hierarchyNode)
        {
            hierarchyNodeField = hierarchyNode;
            // The key combines hierarchy type, node type, parent number and node number. Two nodes
            // sharing all four are treated as equal.
            hierarchyNodeKey = this.GetKey(
                hierarchyNode.HierarchyType, 
                hierarchyNode.NodeType, 
                hierarchyNode.ParentNodeNumber, 
                hierarchyNode.NodeNumber);

            Transactions = new ObservableCollection<Transaction>();
            ActiveTransactions = new SortableObservableCollection<Transaction>();
            childHierarchyNodesField = new SortableObservableCollection<HierarchyNode>();

            // Subscribing while both collections are still empty means every child or transaction
            // added later gets this node's PropertyChanged handler attached. That attachment is
            // what lets state bubble upward.
            Nodes.CollectionChanged += Nodes_CollectionChanged;
            Transactions.CollectionChanged += Transactions_CollectionChanged;

            approveTypeField = ApproveType.Both;
            // The initial display mode comes from the application-wide setting. Later changes
            // arrive through the DisplayBy setter.
            displayBy = App.Data.DisplayBy;
        }

        /// <summary>
        /// A subset of Transactions rebuilt by SetActiveTransactions. Approval commands and
        /// HeaderIsChecked look only at this subset.
        /// </summary>
        public SortableObservableCollection<Transaction> ActiveTransactions { get; private set; }

        public ApprovedState ApprovedState
        {
            get
            {
                return approvedStateField;
            }
            // The parent listens for the "ApprovedState" notification raised here. IsChecked is
            // derived from this value and is raised too, along with HeaderIsChecked.
            private set
            {
                if (value != approvedStateField)
                {
                    approvedStateField = value;

                    OnPropertyChanged("ApprovedState");
                    OnPropertyChanged("IsChecked");
                    OnPropertyChanged("HeaderIsChecked");
                }
            }
        }

        public ApproveType ApproveType
        {
            get
            {
                return approveTypeField;
            }
            set
            {
                if (value != approveTypeField)
                {
                    approveTypeField = value;

                    // All transactions are updated, not only the active ones. Each child's setter
                    // then recurses into its own subtree.
                    foreach (var transaction in Transactions)
                    {
                        transaction.ApproveType = ApproveType;
                    }

                    foreach (var node in Nodes)
                    {
                        node.ApproveType = ApproveType;
                    }

                    // The order matters because UpdateApprovedState reads both summary fields, so
                    // they must be refreshed first.
                    UpdateActiveTransactionsApprovedState();
                    UpdateNodesApprovedState();
                    UpdateApprovedState();

                    OnPropertyChanged("ApproveType");
                }
            }
        }

        /// <summary>
        /// Written only by SetActiveTransactions. It is true when this node or any descendant has
        /// at least one active transaction.
        /// </summary>
        public bool BranchHasActiveTransactions
        {
            get
            {
                return branchHasActiveTransactions;
            }
            private set
            {
                if (value != branchHasActiveTransactions)
                {
                    branchHasActiveTransactions = value;

                    OnPropertyChanged("BranchHasActiveTransactions");
                }
            }
        }

        /// <summary>
        /// Written by UpdateBranchHasErrors. The change notification reaches the parent's handler,
        /// which re-evaluates its own flag, so errors surface at every ancestor.
        /// </summary>
        public bool BranchHasErrors
        {
            get
            {
                return branchHasErrors;
            }
            private set
            {
                if (value != branchHasErrors)
                {
                    branchHasErrors = value;

                    OnPropertyChanged("BranchHasErrors");
                }
            }
        }

        public DisplayBy DisplayBy
        {
            get
            {
                return displayBy;
            }
            set
            {
                if (value != displayBy)
                {
                    displayBy = value;

                    // Recurses through the whole subtree. Label and LabelToolTip are raised
                    // because both read displayBy.
                    foreach (var node in Nodes)
                    {
                        node.DisplayBy = DisplayBy;
                    }

                    OnPropertyChanged("DisplayBy");
                    OnPropertyChanged("Label");
                    OnPropertyChanged("LabelToolTip");
                }
            }
        }

        public bool HasActiveTransactions
        {
            get
            {
                return hasActiveTransactions;
            }
            private set
            {
                if (value != hasActiveTransactions)
                {
                    hasActiveTransactions = value;

                    OnPropertyChanged("HasActiveTransactions");
                }
            }
        }

        /// <summary>
        /// Reflects only this node's own active transactions and ignores children. The setter
        /// approves or unapproves those transactions without descending into child nodes.
        /// </summary>
        public bool? HeaderIsChecked
        {
            get
            {
                switch (activeTransactionsApprovedState)
                {
                    case ApprovedState.NoneApproved:
                        return CheckedState.None;
                    case ApprovedState.SomeApproved:
                        return CheckedState.Some;
                    case ApprovedState.AllApproved:
                        return CheckedState.All;
                }

                return CheckedState.None;
            }
            set
            {
                // A null from a three-state checkbox is treated as unapprove.
                SetAllApproved(value ?? false, false);

                OnPropertyChanged("HeaderIsChecked", true);
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Reflects the combined ApprovedState of this node and its subtree. The setter applies the
        /// value to the entire branch.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                switch(ApprovedState)
                {
                    case ApprovedState.NoneApproved:
                        return CheckedState.None;
                    case ApprovedState.SomeApproved:
                        return CheckedState.Some;
                    case ApprovedState.AllApproved:
                        return CheckedState.All;
                }

                return CheckedState.Some;
            }
            set
            {
                SetAllApproved(value ?? false, true);

                OnPropertyChanged("IsChecked", true);
                OnPropertyChanged("HeaderIsChecked");
            }
        }

        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                if (value != isExpanded)
                {
                    isExpanded = value;

                    OnPropertyChanged("IsExpanded");

                    // When a node is collapsed while a descendant is selected, this node becomes
                    // selected so the selection stays visible. The descendant's own IsSelected is
                    // left unchanged.
                    if (isExpanded == false && ChildNodeIsSelected)
                    {
                        IsSelected = true;
                    }
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;

                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// The description is used only in Description mode and only when it has visible text. For
        /// example, a description of "  " falls back to NodeId.
        /// </summary>
        public string Label
        {
            get
            {
                if (displayBy == DisplayBy.Description && 
                    string.IsNullOrWhiteSpace(NodeDescription) == false)
                {
                    return NodeDescription;
                }
        
                return NodeId;
            }
        }

        public string LabelToolTip
        {
            get
            {
                // Node ID | Node Description
                // null | null
                // "" | ""
                // "foo" | "foo"
                // "foo" | null
                // "foo" | ""
                if (string.IsNullOrWhiteSpace(NodeDescription) || NodeDescription == NodeId)
                {
                    return null;
                }
                
                // The tooltip shows whichever text the Label is not showing. For example, with
                // NodeId "A1", description "Alpha" and Description mode, the label is "Alpha" and
                // the tooltip is "A1".
                if (displayBy == DisplayBy.Description)
                {
                    return NodeId;
                }
        
                return NodeDescription;
            }
        }

        /// <summary>
        /// For example, three active transactions give "  [3]" with two leading spaces.
        /// SetActiveTransactions raises this property explicitly, because nothing watches
        /// ActiveTransactions for changes.
        /// </summary>
        public string LabelTransactionCount
        {
            get
            {
                if (ActiveTransactions.Count == 0)
                {
                    return string.Empty;
                }

                return string.Format("  [{0}]", ActiveTransactions.Count);
            }
        }

        public string NodeDescription
        {
            get
            {
                return hierarchyNodeField.NodeDescription;
            }
        }

        public NodeIconType NodeIconType
        {
            get
            {
                // NodeType 1 and 2 map to different icons per hierarchy type, such as Task
                // hierarchy with NodeType 2 giving the Task icon. Any other combination gives
                // None.
                if (hierarchyNodeField.HierarchyType == DataContracts.Approval.HierarchyType.Task)
                {
                    switch (NodeType)
                    {
                        case 1:
                            return NodeIconType.Project;
                        case 2:
                            return NodeIconType.Task;
                    }
                }
                else if (hierarchyNodeField.HierarchyType == DataContracts.Approval.HierarchyType.User)
                {
                    switch (NodeType)
                    {
                        case 1:
                            return NodeIconType.Group;
                        case 2:
                            return NodeIconType.User;
                    }
                }

                return NodeIconType.None;
            }
        }

        public string NodeId
        {
            get
            {
                return hierarchyNodeField.NodeId;
            }
        }

        public int NodeNumber
        {
            get
            {
                return hierarchyNodeField.NodeNumber;
            }
        }

        public SortableObservableCollection<HierarchyNode> Nodes
        {
            get
            {
                return childHierarchyNodesField;
            }
        }

        public int NodeType
        {
            get
            {
                return hierarchyNodeField.NodeType;
            }
        }

        public int ParentNodeNumber
        {
            get
            {
                return hierarchyNodeField.ParentNodeNumber;
            }
        }

        public int Sequence
        {
            get
            {
                return hierarchyNodeField.Sequence;
            }
        }

        public ObservableCollection<Transaction> Transactions { get; private set; }

        private bool ChildNodeIsSelected
        {
            get
            {
                // Searches every descendant reached through Traverse over each child's Nodes, not
                // just direct children.
                return this.Nodes.Traverse(n => n.Nodes).FirstOrDefault(n => n.IsSelected) != null;
            }
        }

        // Implicit conversion from DataContracts.Approval.HierarchyNode to HierarchyNode type.
        public static implicit operator HierarchyNode(DataContracts.Approval.HierarchyNode hierarchyNode)
        {
            // A null contract converts to null instead of throwing. Each conversion creates a new
            // wrapper with empty collections.
            if (hierarchyNode == null)
            {
                return null;
            }
            return new HierarchyNode(hierarchyNode);
        }

        // Implicit conversion from HierarchyNode to DataContracts.Approval.HierarchyNode type.
        public static implicit operator DataContracts.Approval.HierarchyNode(HierarchyNode hierarchyNode)
        {
            if (hierarchyNode == null)
            {
                return null;
            }
            // Returns the wrapped instance itself, so any change made to it is shared with this
            // node.
            return hierarchyNode.hierarchyNodeField;
        }

        /// <summary>
        /// Determines whether two <see cref="HierarchyNode" /> instances are considered equal.
        /// </summary>
        /// <param name="hierarchyNode1">The first item to compare.</param>
        /// <param name="hierarchyNode2">The second item to compare.</param>
        /// <returns><c>true</c> if <paramref name="hierarchyNode1" /> and <paramref name="hierarchyNode2" /> are both null, or
        /// if <c>hierarchyNode1.Equals(hierarchyNode2)</c> would return true; otherwise, <c>false</c>.</returns>
        public static bool operator ==(HierarchyNode hierarchyNode1, HierarchyNode hierarchyNode2)
        {
            // The static object.Equals returns true when both are null, false when only one is
            // null, and otherwise calls the overridden Equals.
            return Equals(hierarchyNode1, hierarchyNode2);
        }

        /// <summary>
        /// Determines whether two <see cref="HierarchyNode" /> instances are not considered equal.
        /// </summary>
        /// <param name="hierarchyNode1">The first item to compare.</param>
        /// <param name="hierarchyNode2">The second item to compare.</param>
        /// <returns><c>true</c> if <paramref name="hierarchyNode1" /> and <paramref name="hierarchyNode2" /> are not both null,
        /// and if <c>hierarchyNode1.Equals(hierarchyNode2)</c> would return false; otherwise, <c>false</c>.</returns>
        public static bool operator !=(HierarchyNode hierarchyNode1, HierarchyNode hierarchyNode2)
        {
            return !(hierarchyNode1 == hierarchyNode2);
        }

        public bool Equals(HierarchyNode other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Same reference short-circuits. Otherwise equality falls through to the key
            // comparison.
            if (ReferenceEquals(other, this))
            {
                return true;
            }

            return this.hierarchyNodeKey == other.hierarchyNodeKey;
        }

        /// <summary>
        /// Sealed so a subclass cannot break the agreement between key-based equality and
        /// GetHashCode.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return this.Equals(obj as HierarchyNode);
        }

        public override int GetHashCode()
        {
            // Hashing the same key that Equals compares keeps nodes consistent as keys in
            // hash-based collections.
            return hierarchyNodeKey.GetHashCode();
        }

        /// <summary>
        /// Works recursively, children first. It returns true when this node or any descendant ends
        /// up with an active transaction. The locals shadow the fields, so the setters at the end
        /// raise notifications once, and only on a real change.
        /// </summary>
        public bool SetActiveTransactions(bool includeTransactionTypeTime, bool includeTransactionTypeExpense, DateTime startDate, DateTime endDate)
        {
            var hasActiveTransactions = false;
            var branchHasActiveTransactions = false;

            ActiveTransactions.Clear();

            foreach (var node in Nodes)
            {
                // The recursive call sits in the condition, so every child is visited even after
                // one has already returned true.
                if (node.SetActiveTransactions(includeTransactionTypeTime, includeTransactionTypeExpense, startDate, endDate))
                {
                    branchHasActiveTransactions = true;
                }
            }

            foreach (var transaction in Transactions)
            {
                // The sum is reset for every transaction, whether or not it turns out to be
                // active.
                transaction.ApprovalView.CurrencySum = 0.0m;

                var isActiveTransaction = true;

                // Three independent filters: type Expense, type Time, and date. Failing any one of
                // them excludes the transaction.
                if (transaction.TransactionType == TransactionType.Expense && includeTransactionTypeExpense == false)
                {
                    isActiveTransaction = false;
                }

                if (transaction.TransactionType == TransactionType.Time && includeTransactionTypeTime == false)
                {
                    isActiveTransaction = false;
                }

                // Both ends of the range are inclusive and the time of day counts. For example, an
                // endDate at midnight excludes a transaction later that same day.
                if (transaction.TransactionDate < startDate || transaction.TransactionDate > endDate)
                {
                    isActiveTransaction = false;
                }

                if (isActiveTransaction)
                {
                    ActiveTransactions.Add(transaction);
                    hasActiveTransactions = true;
                    branchHasActiveTransactions = true;
                }
            }

            HasActiveTransactions = hasActiveTransactions;
            BranchHasActiveTransactions = branchHasActiveTransactions;

            // nodesApprovedState is not recomputed here. It is kept current by the child
            // ApprovedState handler.
            UpdateActiveTransactionsApprovedState();
            UpdateApprovedState();

            OnPropertyChanged("LabelTransactionCount");

            return branchHasActiveTransactions;
        }

        /// <summary>
        /// Only active transactions are changed, so filtered-out transactions keep their state. The
        /// resulting state updates come back through Transaction_PropertyChanged, not from this
        /// method.
        /// </summary>
        public void SetAllApproved(bool approved, bool includeChildNodes)
        {
            foreach (var transaction in ActiveTransactions)
            {
                transaction.SetAllApproved(approved, ViewType.ApprovalView);
            }

            if (includeChildNodes)
            {
                foreach (var node in Nodes)
                {
                    // Only reached when includeChildNodes is true, and it passes true on, so the
                    // entire subtree is affected.
                    node.SetAllApproved(approved, includeChildNodes);
                }
            }
        }

        public override string ToString()
        {
            // Unlike Label, this has no fallback. In Description mode it returns NodeDescription
            // even when that value is empty or null.
            if (displayBy != DisplayBy.Description)
            {
                return NodeId;
            }
            return NodeDescription;
        }

        private void HierarchyNode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A child's approval change refreshes the children summary and then the combined
            // state. That may change this node's ApprovedState and notify its own parent in turn.
            if (e.PropertyName.Equals("ApprovedState"))
            {
                UpdateNodesApprovedState();
                UpdateApprovedState();
            }

            // An empty name signals that all properties changed, so errors are re-evaluated in
            // that case as well.
            if (string.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("BranchHasErrors"))
            {
                UpdateBranchHasErrors();
            }
        }

        private void Nodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Detaches handlers from removed children and attaches them to added ones. Items are
            // cast to HierarchyNode.
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    ((HierarchyNode)item).PropertyChanged -= HierarchyNode_PropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    ((HierarchyNode)item).PropertyChanged += HierarchyNode_PropertyChanged;
                }
            }                        
        }

        private void Transaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any transaction can trigger this, including inactive ones. The recomputation itself
            // reads only ActiveTransactions.
            if (string.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("ApprovedState"))
            {
                UpdateActiveTransactionsApprovedState();
                UpdateApprovedState();
            }

            // An empty name or HasErrors both cause the branch error flag to be re-evaluated.
            if (string.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("HasErrors"))
            {
                UpdateBranchHasErrors();
            }
        }

        private void Transactions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same attach and detach pattern as for child nodes, applied to transactions.
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    ((Transaction)item).PropertyChanged -= Transaction_PropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    ((Transaction)item).PropertyChanged += Transaction_PropertyChanged;
                }
            }                        
        }

        /// <summary>
        /// The result is Some when any transaction is Some, or when None and All are mixed.
        /// Otherwise it is All if any is All, and otherwise None. For example, [All, None] gives
        /// Some, [All, All] gives All, and an empty list gives None.
        /// </summary>
        private void UpdateActiveTransactionsApprovedState()
        {
            var previousActiveTransactionsApprovedState = activeTransactionsApprovedState;

            if (ActiveTransactions.Any(t => t.GetApprovedStateForView(ViewType.ApprovalView) == ApprovedState.SomeApproved) ||
                (ActiveTransactions.Any(t => t.GetApprovedStateForView(ViewType.ApprovalView) == ApprovedState.NoneApproved) &&
                    ActiveTransactions.Any(t => t.GetApprovedStateForView(ViewType.ApprovalView) == ApprovedState.AllApproved)))
            {
                activeTransactionsApprovedState = ApprovedState.SomeApproved;
            }
            else if (ActiveTransactions.Any(t => t.GetApprovedStateForView(ViewType.ApprovalView) == ApprovedState.AllApproved))
            {
                activeTransactionsApprovedState = ApprovedState.AllApproved;
            }
            else
            {
                activeTransactionsApprovedState = ApprovedState.NoneApproved;
            }

            // Comparing with the previous value raises HeaderIsChecked only on a real change.
            if (activeTransactionsApprovedState != previousActiveTransactionsApprovedState)
            {
                OnPropertyChanged("HeaderIsChecked");
            }
        }

        /// <summary>
        /// Merges the transaction summary with the children summary. For example: active All with
        /// no children gives All; no active transactions with children all All gives All; active
        /// None with children all All gives Some; active All with children None gives Some; no
        /// transactions and no children gives None.
        /// </summary>
        private void UpdateApprovedState()
        {
            // Some
            if (activeTransactionsApprovedState == ApprovedState.SomeApproved || nodesApprovedState == ApprovedState.SomeApproved)
            {
                ApprovedState = ApprovedState.SomeApproved;
            }
            // All / Some
            else if (activeTransactionsApprovedState == ApprovedState.AllApproved)
            {
                // All / All (or leaf node)
                if (Nodes.Count == 0 || nodesApprovedState == ApprovedState.AllApproved)
                {
                    ApprovedState = ApprovedState.AllApproved;
                }
                // All / Some
                else
                {
                    ApprovedState = ApprovedState.SomeApproved;
                }
            }
            // None / Some
            else
            {
                // All + None / All 
                if (ActiveTransactions.Count == 0)
                {
                    // All + None / All 
                    if (Nodes.Count > 0 && nodesApprovedState == ApprovedState.AllApproved)
                    {
                        ApprovedState = ApprovedState.AllApproved;
                    }
                    // All + None / None 
                    else
                    {
                        ApprovedState = ApprovedState.NoneApproved;
                    }
                }
                // All / Some 
                else
                {
                    // All / Some 
                    if (Nodes.Count > 0 && nodesApprovedState == ApprovedState.AllApproved)
                    {
                        ApprovedState = ApprovedState.SomeApproved;
                    }
                    // None / None 
                    else
                    {
                        ApprovedState = ApprovedState.NoneApproved;
                    }
                }
            }
        }

        private void UpdateBranchHasErrors()
        {
            // Checks every transaction, not just the active ones, plus each child's branch flag,
            // so one error anywhere below marks the whole path.
            if (Transactions.Any(t => t.ApprovalView.TransactionHasErrors) || Nodes.Any(n => n.BranchHasErrors))
            {
                BranchHasErrors = true;
            }
            else
            {
                BranchHasErrors = false;
            }
        }

        /// <summary>
        /// Uses the same rule as the transaction summary, applied to direct children. With no
        /// children the result is None, which UpdateApprovedState offsets through its Nodes.Count
        /// checks.
        /// </summary>
        private void UpdateNodesApprovedState()
        {
            if (Nodes.Any(n => n.ApprovedState == ApprovedState.SomeApproved) ||
                (Nodes.Any(n => n.ApprovedState == ApprovedState.NoneApproved) &&
                    Nodes.Any(n => n.ApprovedState == ApprovedState.AllApproved)))
            {
                nodesApprovedState = ApprovedState.SomeApproved;
            }
            else if (Nodes.Any(n => n.ApprovedState == ApprovedState.AllApproved))
            {
                nodesApprovedState = ApprovedState.AllApproved;
            }
            else
            {
                nodesApprovedState = ApprovedState.NoneApproved;
            }
        }
    }
}
