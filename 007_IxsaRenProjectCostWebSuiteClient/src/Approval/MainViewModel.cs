/*
 * Coordinates the Approval module's four tabs (approval, invoice, rejections, review approved): it
 * loads each tab's data from the project cost service on demand, shares transactions between tabs,
 * tracks unsaved edits and errors, and saves them. DisplayData is the single entry point. Its
 * first call runs InitializeData on the service, and that call's completion calls DisplayData
 * again, which then fetches only the selected tab's data if that tab's retrieved flag is still
 * false. Every fetched transaction is resolved through GetTransaction against the master
 * Transactions list, so a single object is shared by every tab and tree that shows it.
 * PropertyChanged handlers keep object errors, tab error markers and the changed flag current, and
 * ClearData followed by DisplayData reloads everything after a company change, a refresh or a
 * save.
 */
#region Using directives

using System;
using System.Collections;
using System.Linq;
using System.Windows.Controls;

using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System.Collections.Generic;
using System.Windows;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    /// <summary>
    /// Root view model of the Approval module. It owns the service calls, the shared transaction
    /// store and the object-level error list, and hands hierarchies, customers and transaction
    /// lists to the four tab view models, which each receive this instance.
    /// </summary>
    public class MainViewModel : Observable
    {
        /// <summary>
        /// Holds the key that the tab PropertyChanged handlers add and remove on the tab view
        /// models. Adding and removing must use this same string so that a marker can be cleared
        /// again.
        /// </summary>
        private static class DataErrorMessages
        {
            public const string Error = "Error";
        }

        /// <summary>
        /// Per-tab load flags. DisplayData only issues a tab's fetch while its flag is false. Each
        /// completion handler sets the flag inside thisLock, and ClearData resets all four so the
        /// next DisplayData refetches.
        /// </summary>
        private bool approvalDataRetrieved;
        private ApprovalViewModel approvalViewModel;
        /// <summary>
        /// True while any transaction in Transactions is locked by a view. It is recomputed only by
        /// UpdateChanged, and it gates both the save command and the refresh confirmation.
        /// </summary>
        private bool changed;
        /// <summary>
        /// Set only after the service initialization succeeds. While it is false, DisplayData runs
        /// InitializeData instead of fetching tab data.
        /// </summary>
        private bool dataInitialized;
        /// <summary>
        /// Re-entrancy guard for InitializeData. It stays true from the request until the
        /// completion handler runs, so repeated DisplayData calls in between start no second
        /// initialization.
        /// </summary>
        private bool dataInitializationInProcess;
        private DisplayBy displayBy;
        private bool invoiceDataRetrieved;
        private InvoiceViewModel invoiceViewModel;
        private bool rejectionsDataRetrieved;
        private RejectionsViewModel rejectionsViewModel;
        /// <summary>
        /// Backing field for IsBusy. Each fetch sets IsBusy to true after starting its request and
        /// back to false in its completion handler.
        /// </summary>
        private bool isBusyField;
        private bool reviewApprovedDataRetrieved;
        private ReviewApprovedViewModel reviewApprovedViewModel;
        /// <summary>
        /// Tab whose data DisplayData loads. Until it is assigned it holds the enum's default
        /// value.
        /// </summary>
        private Tab selectedTab;
        /// <summary>
        /// Lock object shared by all four tab fetch handlers around their check of the retrieved
        /// flag and the filling of the collections.
        /// </summary>
        private object thisLock = new object();

        /// <summary>
        /// Builds empty collections, commands and tab view models, subscribes to application
        /// events, and then starts loading immediately through DisplayData. The tab view models are
        /// created before any event subscription, because the handlers use them.
        /// </summary>
        public MainViewModel()
        {
            Transactions = new ObservableCollection<Transaction>();
            ApprovalTransactions = new ObservableCollection<Transaction>();
            InvoiceTransactions = new ObservableCollection<Transaction>();
            RejectionTransactions = new ObservableCollection<Transaction>();
            ReviewApprovedTransactions = new ObservableCollection<Transaction>();
            ApprovalUserHierarchy = new Collection<HierarchyNode>();
            ApprovalTaskHierarchy = new Collection<HierarchyNode>();
            InvoiceCustomerList = new ObservableCollection<Customer>();
            ReviewApprovedUserHierarchy = new Collection<HierarchyNode>();
            ReviewApprovedTaskHierarchy = new Collection<HierarchyNode>();

            // Refresh is always executable. Save is enabled only when SaveCommandCanExecute
            // returns true, and UpdateChanged notifies the command whenever that answer may have
            // changed.
            RefreshCommand = new DelegateCommand(RefreshCommandExecute);
            SaveCommand = new DelegateCommand(SaveCommandExecute, SaveCommandCanExecute);

            // Each tab view model receives this instance, so the tabs and this class work on the
            // same shared transactions.
            approvalViewModel = new ApprovalViewModel(this);
            invoiceViewModel = new InvoiceViewModel(this);
            rejectionsViewModel = new RejectionsViewModel(this);
            reviewApprovedViewModel = new ReviewApprovedViewModel(this);

            // Application-wide subscriptions hold a reference to this instance until ViewDisposed
            // removes them.
            App.Data.CompanyChanged += Data_CompanyChanged;

            // The tab lists hook PropertyChanged on every transaction added to them. This is how
            // edits and errors inside a transaction reach the error and changed bookkeeping.
            ApprovalTransactions.CollectionChanged += ApprovalTransactions_CollectionChanged;
            InvoiceTransactions.CollectionChanged += InvoiceTransactions_CollectionChanged;
            RejectionTransactions.CollectionChanged += RejectionTransactions_CollectionChanged;
            ReviewApprovedTransactions.CollectionChanged += ReviewApprovedTransactions_CollectionChanged;
            
            // Keeps a copy of the current display mode, and Data_DisplayByChanged later updates it
            // together with the nodes and transactions.
            displayBy = App.Data.DisplayBy;
            App.Data.DisplayByChanged += Data_DisplayByChanged;
            App.Data.QueryUnsavedChanges += Data_QueryUnsavedChanges;

            App.Data.WebSuiteModuleChanged += Data_WebSuiteModuleChanged;

            App.Current.ApprovalWebSuiteModule.ApprovalDisplayOptionsChanged += ApprovalWebSuiteModule_ApprovalDisplayOptionsChanged;

            // Starts loading as soon as the view model exists. If approval is not allowed, or the
            // Approval module is not current, nothing is fetched yet.
            DisplayData();
        }

        #region Commands

        public DelegateCommand RefreshCommand
        {
            get;
            private set;
        }

        public DelegateCommand SaveCommand
        {
            get;
            private set;
        }

        #endregion

        #region Data Collections

        public ApprovalViewModel Approval
        {
            get { return approvalViewModel; }
        }

        /// <summary>
        /// True when GetErrors(null) yields at least one object-level error, that is, one that is
        /// not attached to a property. UpdateErrors fills these errors with one line per
        /// transaction error.
        /// </summary>
        public bool HasObjectErrors
        {
            get
            {
                IEnumerable objectErrors = GetErrors(null);
                if (objectErrors == null)
                {
                    return false;
                }
                else
                {
                    return objectErrors.Cast<object>().Any();
                }
            }
        }

        public InvoiceViewModel Invoice
        {
            get { return invoiceViewModel; }
        }

        /// <summary>
        /// Read through to the logged-in user's company on every access. Nothing here raises a
        /// change notification for it.
        /// </summary>
        public bool InvoiceAllowed
        {
            get { return App.Data.CurrentLoginUserCompany.ApprovalInvoiceAllowed; }
        }

        public bool IsBusy
        {
            get { return isBusyField; }
            set
            {
                // Notifies only on a real change, so the repeated false assignments from several
                // completion handlers raise no extra events.
                if (value != IsBusy)
                {
                    isBusyField = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        /// <summary>
        /// Copies the object-level errors into a new collection of strings on every read. It
        /// returns an empty collection when GetErrors gives null, and never null.
        /// </summary>
        public IEnumerable ObjectErrors
        {
            get
            {
                Collection<String> objectErrors = new Collection<string>();

                IEnumerable errors = GetErrors(null);
                if (errors != null)
                {
                    foreach (String errorDescription in errors)
                    {
                        objectErrors.Add(errorDescription);
                    }
                }

                return objectErrors;
            }
        }

        public RejectionsViewModel Rejections
        {
            get { return rejectionsViewModel; }
        }

        public ReviewApprovedViewModel ReviewApproved
        {
            get { return reviewApprovedViewModel; }
        }

        /// <summary>
        /// Roots of the approval user tree. Child nodes hang under these through each node's Nodes,
        /// and transactions are attached to the matching nodes.
        /// </summary>
        Collection<HierarchyNode> ApprovalUserHierarchy
        {
            get;
            set;
        }

        Collection<HierarchyNode> ApprovalTaskHierarchy
        {
            get;
            set;
        }

        /// <summary>
        /// Transactions of the approval tab, in service order. The same objects are also held in
        /// Transactions and may appear in other tab lists.
        /// </summary>
        ObservableCollection<Transaction> ApprovalTransactions
        {
            get;
            set;
        }

        /// <summary>
        /// Customers of the invoice tab. GetCustomerList attaches each invoice transaction to the
        /// first customer with the same CustomerNumber.
        /// </summary>
        ObservableCollection<Customer> InvoiceCustomerList
        {
            get;
            set;
        }

        ObservableCollection<Transaction> InvoiceTransactions
        {
            get;
            set;
        }

        ObservableCollection<Transaction> RejectionTransactions
        {
            get;
            set;
        }

        Collection<HierarchyNode> ReviewApprovedUserHierarchy
        {
            get;
            set;
        }

        Collection<HierarchyNode> ReviewApprovedTaskHierarchy
        {
            get;
            set;
        }

        ObservableCollection<Transaction> ReviewApprovedTransactions
        {
            get;
            set;
        }

        /// <summary>
        /// Master store of every transaction loaded on any tab. GetTransaction looks up and adds
        /// entries here, and saving, attachment upload, unsaved-change checks and error rebuilding
        /// all walk this list.
        /// </summary>
        ObservableCollection<Transaction> Transactions
        {
            get;
            set;
        }

        #endregion

        #region Selected Values

        /// <summary>
        /// Assigning a tab always calls DisplayData, even when the value is unchanged. The data of
        /// that tab is fetched the first time it is shown after a clear.
        /// </summary>
        public Tab SelectedTab
        {
            get { return selectedTab; }
            set
            {
                selectedTab = value;

                // DisplayData skips the fetch when the tab's data is already retrieved, so
                // switching back and forth between tabs issues no repeated requests.
                DisplayData();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets the view model to its unloaded state. Emptying Transactions together with the tab
        /// lists drops all shared transaction objects, and resetting dataInitialized makes the next
        /// DisplayData run InitializeData again.
        /// </summary>
        public void ClearData()
        {
            ApprovalUserHierarchy.Clear();
            ApprovalTaskHierarchy.Clear();
            InvoiceCustomerList.Clear();
            ReviewApprovedUserHierarchy.Clear();
            ReviewApprovedTaskHierarchy.Clear();
            ApprovalTransactions.Clear();
            InvoiceTransactions.Clear();
            RejectionTransactions.Clear();
            ReviewApprovedTransactions.Clear();
            Transactions.Clear();
            
            // All five flags are reset together. A fetch that completes after this point finds its
            // flag false again and fills the emptied collections.
            dataInitialized = false;
            approvalDataRetrieved = false;
            invoiceDataRetrieved = false;
            rejectionsDataRetrieved = false;
            reviewApprovedDataRetrieved = false;
            
            RemoveErrors();
            // With Transactions empty, UpdateChanged sets changed to false and the save command is
            // disabled.
            UpdateChanged();

            OnPropertyChanged("HasObjectErrors");
        }

        /// <summary>
        /// Tears down this instance when its view goes away. The tab view models are told first,
        /// then every event subscription made in the constructor is removed so application-wide
        /// events no longer reach this object, and then the data is cleared.
        /// </summary>
        public void ViewDisposed()
        {
            this.Approval.ViewDisposed();
            this.Invoice.ViewDisposed();
            this.Rejections.ViewDisposed();
            this.ReviewApproved.ViewDisposed();

            ApprovalTransactions.CollectionChanged -= ApprovalTransactions_CollectionChanged;
            InvoiceTransactions.CollectionChanged -= InvoiceTransactions_CollectionChanged;
            RejectionTransactions.CollectionChanged -= RejectionTransactions_CollectionChanged;
            ReviewApprovedTransactions.CollectionChanged -= ReviewApprovedTransactions_CollectionChanged;

            App.Data.CompanyChanged -= Data_CompanyChanged;

            App.Data.DisplayByChanged -= Data_DisplayByChanged;
            App.Data.QueryUnsavedChanges -= Data_QueryUnsavedChanges;

            App.Data.WebSuiteModuleChanged -= Data_WebSuiteModuleChanged;

            App.Current.ApprovalWebSuiteModule.ApprovalDisplayOptionsChanged -= ApprovalWebSuiteModule_ApprovalDisplayOptionsChanged;

            ClearData();

            // The tab view models are dropped last, after ClearData, which does not use them.
            approvalViewModel = null;
            invoiceViewModel = null;
            rejectionsViewModel = null;
            reviewApprovedViewModel = null;
        }

        /// <summary>
        /// Loads detail rows for the transactions under one hierarchy node and adds them to the
        /// shared transaction objects. The optional callback runs only when the service reports
        /// success, so callers can redraw afterwards.
        /// </summary>
        internal void GetTransactionDetails(GetTransactionBy getTransactionBy, Int32 parentNodeNumber, Action callback = null)
        {
            AsyncUserState userState = new AsyncUserState();

            GetTransactionsRequest request = new GetTransactionsRequest();
            // Every request carries the encrypted session context from App.Data, and the user
            // state ties the reply to the context in which the call was made.
            request.Context = App.Data.GetEncryptedSessionContext();
            request.GetTransactionBy = getTransactionBy;
            request.ParentNumber = parentNodeNumber;

            ProjectCostServiceClient client = new ProjectCostServiceClient();
            client.Approval_GetTransactionsCompleted += (s, e) =>
            {
                // The client serves a single call: it is closed and released as soon as its
                // completion arrives.
                client.CloseAsync(e.UserState);
                client = null;

                // The reply is ignored when the user has logged out, when the session context has
                // changed since the call (as checked by IsCurrentContext), or when CheckErrors
                // rejects it. In these cases the callback does not run.
                if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                {
                    if (e.Result.Success)
                    {
                        foreach (IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Transaction serviceTransaction in e.Result.Transactions)
                        {
                            // Each returned transaction is matched to the shared object by
                            // TransactionNumber. An unknown number creates a new transaction in
                            // Transactions, which then receives the detail.
                            Transaction transaction = GetTransaction(serviceTransaction);
                            transaction.AddTransactionDetail((Transaction)serviceTransaction);
                        }

                        if (callback != null)
                        {
                            callback();
                        }
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.Approval_GetTransactionsAsync(request, userState);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Collects every node anywhere in the trees whose NodeNumber matches, by walking through
        /// each node's Nodes with Traverse. Because a number may occur under several parents, more
        /// than one node can be returned.
        /// </summary>
        private static HierarchyNode[] FindParentNodes(ICollection<HierarchyNode> nodes, Int32 parentNodeNumber)
        {
            IEnumerable<HierarchyNode> parentNodes =
                nodes.Traverse(x => x.Nodes).Where(x => x.NodeNumber == parentNodeNumber);

            // The matches are copied into an array before callers add to those same nodes' Nodes,
            // so no sequence is changed while it is still being enumerated.
            return parentNodes.ToArray();
        }

        /// <summary>
        /// Same search, but a node must also have the given NodeType. In the user trees, child
        /// nodes attach only under type 1 nodes, and transactions attach only to type 2 nodes.
        /// </summary>
        private static HierarchyNode[] FindParentNodes(ICollection<HierarchyNode> nodes, Int32 parentNodeNumber, Int32 nodeType)
        {
            IEnumerable<HierarchyNode> parentNodes =
                nodes.Traverse(x => x.Nodes).Where(x => x.NodeNumber == parentNodeNumber && x.NodeType == nodeType);

            return parentNodes.ToArray();
        }
        
        /// <summary>
        /// Fetches the approval tab's data: the user and task trees and the summary transactions
        /// with status Submitted. It builds both trees, attaches the transactions to them and hands
        /// the trees to the Approval tab.
        /// </summary>
        private void GetApprovalHierarchy()
        {
            GetHierarchyRequest request = new GetHierarchyRequest();
            request.Context = App.Data.GetEncryptedSessionContext();
            // Submitted status selects the items waiting for approval. GetReviewApprovedHierarchy
            // sends the same request with Approved instead.
            request.WorkflowStatus = IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Submitted;

            AsyncUserState userState = new AsyncUserState();
            ProjectCostServiceClient client = new ProjectCostServiceClient();
            client.Approval_GetHierarchyCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                IsBusy = false;
                
                if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                {
                    // Cleared only when the reply belongs to the current context. A discarded
                    // reply leaves the Approval tab in its retrieving state.
                    Approval.RetrievingTransactions = false;

                    if (e.Result.Success)
                    {
                        lock (thisLock)
                        {
                            // A reply that arrives after the data was already filled (for example,
                            // from a second request started before the first one completed) is
                            // dropped. The return leaves the whole handler, so the tab is not
                            // given the trees again either.
                            if (approvalDataRetrieved == true)
                            {
                                return;
                            }

                            approvalDataRetrieved = true;

                            ApprovalUserHierarchy.Clear();
                            ApprovalTaskHierarchy.Clear();
                            ApprovalTransactions.Clear();

                            // A node with ParentNodeNumber 0 is a root. Any other node is added
                            // under every type 1 node already placed with that number. This
                            // requires the service to list each parent before its children, since
                            // a child whose parent is not yet present is attached nowhere.
                            foreach (IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.HierarchyNode serviceUserNode in e.Result.UserHierarchy)
                            {
                                if (serviceUserNode.ParentNodeNumber == 0)
                                {
                                    ApprovalUserHierarchy.Add((HierarchyNode)serviceUserNode);
                                }
                                else
                                {
                                    HierarchyNode[] parentNodes = FindParentNodes(ApprovalUserHierarchy, serviceUserNode.ParentNodeNumber, 1);
                                    foreach (HierarchyNode node in parentNodes)
                                    {
                                        node.Nodes.Add((HierarchyNode)serviceUserNode);
                                    }
                                }
                            }

                            // Task nodes attach under every node with the parent number, whatever
                            // its type. Example: a node with parent 7 goes under each node
                            // numbered 7 already present in the task tree.
                            foreach (IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.HierarchyNode serviceTaskNode in e.Result.TaskHierarchy)
                            {
                                if (serviceTaskNode.ParentNodeNumber == 0)
                                {
                                    ApprovalTaskHierarchy.Add((HierarchyNode)serviceTaskNode);
                                }
                                else
                                {
                                    HierarchyNode[] parentNodes = FindParentNodes(ApprovalTaskHierarchy, serviceTaskNode.ParentNodeNumber);
                                    foreach (HierarchyNode node in parentNodes)
                                    {
                                        node.Nodes.Add((HierarchyNode)serviceTaskNode);
                                    }
                                }
                            }

                            // Every summary goes into the tab list. It is also attached to each
                            // type 2 user node numbered like its UserNumber and to each task node
                            // numbered like its TaskNumber, and 0 skips either attachment. A
                            // transaction can therefore appear in both trees and under several
                            // nodes.
                            foreach (IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Transaction serviceTransaction in e.Result.SummaryTransactions)
                            {
                                Transaction transaction = GetTransaction(serviceTransaction);
                                ApprovalTransactions.Add(transaction);

                                if (transaction.UserNumber != 0)
                                {
                                    HierarchyNode[] parentNodes = FindParentNodes(ApprovalUserHierarchy, transaction.UserNumber, 2);
                                    foreach (HierarchyNode node in parentNodes)
                                    {
                                        node.Transactions.Add(transaction);
                                    }
                                }

                                if (transaction.TaskNumber != 0)
                                {
                                    HierarchyNode[] parentNodes = FindParentNodes(ApprovalTaskHierarchy, transaction.TaskNumber);
                                    foreach (HierarchyNode node in parentNodes)
                                    {
                                        node.Transactions.Add(transaction);
                                    }
                                }
                            }

                            // The pay groups of the reply are merged into the current company,
                            // which is shared by all tabs.
                            foreach (PayGroup payGroup in e.Result.PayGroups)
                            {
                                App.Data.CurrentCompany.AddPayGroup(payGroup);
                            }
                        }

                        // The tab receives the filled trees outside the lock, and
                        // SetHierarchyNodes must follow the two Add calls.
                        Approval.AddUserHierarchy(ApprovalUserHierarchy);
                        Approval.AddTaskHierarchy(ApprovalTaskHierarchy);

                        Approval.SetHierarchyNodes();
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.Approval_GetHierarchyAsync(request, userState);
            // Marks the tab as retrieving and the view model as busy after the request has been
            // started. The completion handler clears both.
            Approval.RetrievingTransactions = true;

            IsBusy = true;
        }

        /// <summary>
        /// Fetches the invoice tab's customers and summary transactions, attaches each transaction
        /// to its customer and hands the customer list to the Invoice tab.
        /// </summary>
        private void GetCustomerList()
        {
            Request request = new Request();
            request.Context = App.Data.GetEncryptedSessionContext();

            AsyncUserState userState = new AsyncUserState();
            ProjectCostServiceClient client = new ProjectCostServiceClient();
            client.Approval_GetCustomerListCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                IsBusy = false;
                
                if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                {
                    if (e.Result.Success)
                    {
                        lock (thisLock)
                        {
                            if (invoiceDataRetrieved == true)
                            {
                                return;
                            }

                            invoiceDataRetrieved = true;

                            InvoiceCustomerList.Clear();
                            InvoiceTransactions.Clear();

                            foreach (Customer serviceCustomer in e.Result.CustomerList)
                            {
                                InvoiceCustomerList.Add(serviceCustomer);
                            }

                            foreach (IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Transaction serviceTransaction in e.Result.SummaryTransactions)
                            {
                                Transaction transaction = GetTransaction(serviceTransaction);
                                InvoiceTransactions.Add(transaction);

                                // Transactions with CustomerNumber 0, or with a number that
                                // matches no listed customer, stay in InvoiceTransactions but are
                                // attached to no customer.
                                if (transaction.CustomerNumber != 0)
                                {
                                    Customer customer = InvoiceCustomerList.FirstOrDefault(c => c.CustomerNumber == transaction.CustomerNumber);
                                    if (customer != null)
                                    {
                                        customer.Transactions.Add(transaction);
                                    }
                                }
                            }

                            foreach (PayGroup payGroup in e.Result.PayGroups)
                            {
                                App.Data.CurrentCompany.AddPayGroup(payGroup);
                            }
                        }

                        // The Invoice tab receives the list outside the lock, and SetCustomerList
                        // follows AddCustomerList.
                        Invoice.AddCustomerList(InvoiceCustomerList);
                        
                        Invoice.SetCustomerList();
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.Approval_GetCustomerListAsync(request, userState);

            IsBusy = true;
        }

        /// <summary>
        /// Fetches the summary transactions of the rejections tab, which are a flat list with no
        /// hierarchy, and passes them to the Rejections tab.
        /// </summary>
        private void GetRejectionTransactionSummaries()
        {
            Request request = new Request();
            request.Context = App.Data.GetEncryptedSessionContext();

            AsyncUserState userState = new AsyncUserState();
            ProjectCostServiceClient client = new ProjectCostServiceClient();
            client.Approval_GetRejectionSummaryTransactionsCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                IsBusy = false;
                
                if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                {
                    Rejections.RetrievingTransactions = false;

                    if (e.Result.Success)
                    {
                        lock(thisLock)
                        {
                            if (rejectionsDataRetrieved == true)
                            {
                                return;
                            }

                            rejectionsDataRetrieved = true;

                            RejectionTransactions.Clear();

                            foreach (IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Transaction serviceTransaction in e.Result.SummaryTransactions)
                            {
                                Transaction transaction = GetTransaction(serviceTransaction);
                                RejectionTransactions.Add(transaction);
                            }

                            foreach (PayGroup payGroup in e.Result.PayGroups)
                            {
                                App.Data.CurrentCompany.AddPayGroup(payGroup);
                            }
                        }

                        // Called only when this reply actually filled the list. The retrieved-flag
                        // guard returns before reaching this line.
                        Rejections.AddTransactions(RejectionTransactions);
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.Approval_GetRejectionSummaryTransactionsAsync(request, userState);
            Rejections.RetrievingTransactions = true;

            IsBusy = true;
        }

        /// <summary>
        /// Fetches the review-approved tab's trees and summaries with status Approved. Apart from
        /// the status and the filter on attaching transactions, the tree building is the same as in
        /// GetApprovalHierarchy.
        /// </summary>
        private void GetReviewApprovedHierarchy()
        {
            GetHierarchyRequest request = new GetHierarchyRequest();
            request.Context = App.Data.GetEncryptedSessionContext();
            request.WorkflowStatus = IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Approved;

            AsyncUserState userState = new AsyncUserState();
            ProjectCostServiceClient client = new ProjectCostServiceClient();
            client.Approval_GetHierarchyCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                IsBusy = false;
                
                if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                {
                    ReviewApproved.RetrievingTransactions = false;

                    if (e.Result.Success)
                    {
                        lock (thisLock)
                        {
                            if (reviewApprovedDataRetrieved == true)
                            {
                                return;
                            }

                            reviewApprovedDataRetrieved = true;

                            ReviewApprovedUserHierarchy.Clear();
                            ReviewApprovedTaskHierarchy.Clear();
                            ReviewApprovedTransactions.Clear();

                            foreach (IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.HierarchyNode serviceUserNode in e.Result.UserHierarchy)
                            {
                                if (serviceUserNode.ParentNodeNumber == 0)
                                {
                                    ReviewApprovedUserHierarchy.Add((HierarchyNode)serviceUserNode);
                                }
                                else
                                {
                                    HierarchyNode[] parentNodes = FindParentNodes(ReviewApprovedUserHierarchy, serviceUserNode.ParentNodeNumber, 1);
                                    foreach (HierarchyNode node in parentNodes)
                                    {
                                        node.Nodes.Add((HierarchyNode)serviceUserNode);
                                    }
                                }
                            }

                            foreach (IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.HierarchyNode serviceTaskNode in e.Result.TaskHierarchy)
                            {
                                if (serviceTaskNode.ParentNodeNumber == 0)
                                {
                                    ReviewApprovedTaskHierarchy.Add((HierarchyNode)serviceTaskNode);
                                }
                                else
                                {
                                    HierarchyNode[] parentNodes = FindParentNodes(ReviewApprovedTaskHierarchy, serviceTaskNode.ParentNodeNumber);
                                    foreach (HierarchyNode node in parentNodes)
                                    {
                                        node.Nodes.Add((HierarchyNode)serviceTaskNode);
                                    }
                                }
                            }

                            foreach (IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Transaction serviceTransaction in e.Result.SummaryTransactions)
                            {
                                Transaction transaction = GetTransaction(serviceTransaction);
                                ReviewApprovedTransactions.Add(transaction);

                                // Every summary is listed, but only those whose billing or cost
                                // status is Approved are attached to tree nodes. Example: with
                                // cost Approved and billing not approved, the transaction is still
                                // attached.
                                if ((transaction.BillingWorkflowStatus == WorkflowStatus.Approved) ||
                                    (transaction.CostWorkflowStatus == WorkflowStatus.Approved))
                                {
                                    if (transaction.UserNumber != 0)
                                    {
                                        HierarchyNode[] parentNodes = FindParentNodes(ReviewApprovedUserHierarchy, transaction.UserNumber, 2);
                                        foreach (HierarchyNode node in parentNodes)
                                        {
                                            node.Transactions.Add(transaction);
                                        }
                                    }

                                    if (transaction.TaskNumber != 0)
                                    {
                                        HierarchyNode[] parentNodes = FindParentNodes(ReviewApprovedTaskHierarchy, transaction.TaskNumber);
                                        foreach (HierarchyNode node in parentNodes)
                                        {
                                            node.Transactions.Add(transaction);
                                        }
                                    }
                                }
                            }

                            foreach (PayGroup payGroup in e.Result.PayGroups)
                            {
                                App.Data.CurrentCompany.AddPayGroup(payGroup);
                            }
                        }

                        // The trees go to the ReviewApproved tab outside the lock, followed by
                        // SetHierarchyNodes.
                        ReviewApproved.AddUserHierarchy(ReviewApprovedUserHierarchy);
                        ReviewApproved.AddTaskHierarchy(ReviewApprovedTaskHierarchy);

                        ReviewApproved.SetHierarchyNodes();
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.Approval_GetHierarchyAsync(request, userState);
            ReviewApproved.RetrievingTransactions = true;

            IsBusy = true;
        }

        /// <summary>
        /// Returns the single shared Transaction for a service record. A known TransactionNumber
        /// returns the existing object unchanged, and an unknown one creates a new object from the
        /// record and stores it. Example: number 42 loaded on the approval tab and again on the
        /// review-approved tab is one object, so its edits and lock state show in both places.
        /// </summary>
        private Transaction GetTransaction(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Transaction serviceTransaction)
        {
            Transaction transaction = Transactions.FirstOrDefault(t => t.TransactionNumber == serviceTransaction.TransactionNumber);
            if (transaction == null)
            {
                transaction = new Transaction(serviceTransaction);
                Transactions.Add(transaction);
            }

            return transaction;
        }

        /// <summary>
        /// Resets all data, refreshes the four tabs and asks the service to initialize. Only after
        /// that succeeds does the completion call DisplayData, which fetches the selected tab's
        /// data.
        /// </summary>
        private void InitializeData()
        {
            if (dataInitializationInProcess)
            {
                return;
            }

            dataInitializationInProcess = true;

            // ClearData also resets dataInitialized, so DisplayData keeps routing here until the
            // service call succeeds.
            ClearData();

            Approval.Refresh();
            Invoice.Refresh();
            Rejections.Refresh();
            ReviewApproved.Refresh();

            Request request = new Request();
            request.Context = App.Data.GetEncryptedSessionContext();

            AsyncUserState userState = new AsyncUserState();
            ProjectCostServiceClient client = new ProjectCostServiceClient();
            client.Approval_InitializeDataCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                IsBusy = false;
                // The guard is released on every completion, including discarded or failed
                // replies, so a later DisplayData can try again. Without success, dataInitialized
                // stays false.
                dataInitializationInProcess = false;

                if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                {
                    if (e.Result.Success)
                    {
                        dataInitialized = true;
                        DisplayData();
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.Approval_InitializeDataAsync(request, userState);

            IsBusy = true;
        }

        /// <summary>
        /// Reloads all data. When there are unsaved changes, the user must first confirm that they
        /// will be discarded.
        /// </summary>
        private void RefreshCommandExecute()
        {
            if (RefreshCommand.CanExecute())
            {
                Action<Object> onReturn = returnValue =>
                {
                    // Only an explicit false reloads. The Discard button returns false, Cancel
                    // returns null, and null compared with false as a nullable Boolean is not
                    // equal, so cancelling keeps the edits.
                    if (returnValue as Boolean? == false)
                    {
                        ClearData();
                        DisplayData();
                    }
                };

                if (changed)
                {
                    MessageWindow.Show("Changes are not saved", "Confirm", Images.Warning, onReturn,
                        new MessageWindowItem("Discard Changes", false),
                        new MessageWindowItem("Cancel", null));
                }
                else
                {
                    // Without changes, the discard path runs directly and no prompt is shown.
                    onReturn(false);
                }
            }
        }

        /// <summary>
        /// Uploads the newly added attachments of all transactions and then reloads through
        /// SaveCompleted. When nothing has been added it reloads at once. This runs after the
        /// transaction save succeeds, so uploads follow the save of the transactions.
        /// </summary>
        private void SaveAttachments()
        {
            if (Transactions.Any(t => t.Attachments.Any(a => a.Added == true)))
            {
                SaveAttachments saveAttachments = new SaveAttachments();

                TextBlock progressTextBlock = new TextBlock();
                progressTextBlock.TextAlignment = TextAlignment.Left;
                progressTextBlock.Width = 175;

                // The text block is placed into the application's progress display and updated by
                // the progress events.
                App.Current.ProgressContent = progressTextBlock;

                saveAttachments.ProgressChanged += (s, e) =>
                    {
                        progressTextBlock.Text = String.Format("Saving attachment {0} of {1}", e.CurrentAttachment, e.TotalAttachments);
                        // ProgressValue receives PercentComplete scaled by 100. Example: 0.25
                        // becomes 25.
                        App.Current.ProgressValue = e.PercentComplete * 100;
                    };
                saveAttachments.Completed += (s, e) =>
                    {
                        progressTextBlock.Text = "Saved";
                        App.Current.InProgress = false;

                        if (!e.Success)
                        {
                            MessageWindow.Show(e.ErrorMessage, "Error", Images.Alert);
                        }

                        // The data is reloaded whether the upload succeeded or failed. The error
                        // is shown first when it failed.
                        SaveCompleted();
                    };

                // Attachments are grouped by transaction number, and only the attachments flagged
                // as Added are queued.
                foreach (Transaction transaction in Transactions.Where(t => t.Attachments.Any(a => a.Added == true)))
                {
                    saveAttachments.Add(transaction.TransactionNumber, transaction.Attachments.Where(a => a.Added == true));
                }

                saveAttachments.Save();

                progressTextBlock.Text = "Saving Attachments";

                App.Current.InProgress = true;
            }
            else
            {
                SaveCompleted();
            }
        }

        /// <summary>
        /// Saving requires at least one transaction locked by a view and no errors on this view
        /// model. UpdateErrors adds one object error per transaction error, so any invalid
        /// transaction disables the save.
        /// </summary>
        private bool SaveCommandCanExecute()
        {
            return (changed && !HasErrors);
        }

        private void SaveCommandExecute()
        {
            // CanExecute is checked again so that an invocation while disabled does nothing.
            if (SaveCommand.CanExecute())
            {
                SaveTransactions();
            }
        }

        /// <summary>
        /// A complete reload, so the saved state is read back from the service.
        /// </summary>
        private void SaveCompleted()
        {
            ClearData();
            DisplayData();
        }

        /// <summary>
        /// Sends every transaction that reports CanSaveTransaction in one request. Warnings are
        /// shown, the time and expense module is notified, and the save continues with the
        /// attachment upload and a reload.
        /// </summary>
        private void SaveTransactions()
        {
            SaveTransactionsRequest request = new SaveTransactionsRequest();
            request.Context = App.Data.GetEncryptedSessionContext();

            foreach (Transaction transaction in Transactions.Where(t => t.CanSaveTransaction == true))
            {
                request.Transactions.Add(transaction.SaveTransaction);
            }

            // With nothing to send, the method returns before any busy indicator is shown and
            // without reloading.
            if (request.Transactions.Count == 0)
            {
                return;
            }

            AsyncUserState userState = new AsyncUserState();
            ProjectCostServiceClient client = new ProjectCostServiceClient();
            client.Approval_SaveTransactionsCompleted += (s, e) =>
                {
                    client.CloseAsync(e.UserState);
                    client = null;

                    // The busy display shown at the end of this method is removed first, before
                    // the reply is checked.
                    App.Current.NotBusy();

                    if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                    {
                        if (e.Result.Success)
                        {
                            // A successful call can still carry errors. Entries with
                            // TransactionNumber 0 are general messages, and the others name a
                            // transaction that was not saved.
                            if (e.Result.Errors.Count > 0)
                            {
                                IEnumerable<SaveTransactionError> transactionErrors = e.Result.Errors.Where(err => err.TransactionNumber == 0);
                                IEnumerable<SaveTransactionError> saveErrors = e.Result.Errors.Where(err => err.TransactionNumber != 0);

                                string errorMergedText = string.Empty;

                                // General messages come first, one per line, followed by a blank
                                // line. Example: entries (0, "A"), (17, "B") and (23, "C") produce
                                // "A", a blank line, "2 transactions had errors and were not
                                // saved.", then "Transaction Number 17: B" and "Transaction Number
                                // 23: C".
                                if (transactionErrors.Count() != 0)
                                {
                                    foreach (SaveTransactionError serviceError in transactionErrors)
                                    {
                                        errorMergedText += string.Format("{0}\n", serviceError.ErrorMessage);
                                    }

                                    errorMergedText += "\n";
                                }

                                if (saveErrors.Count() != 0)
                                {
                                    // The number is the count of error entries with a non-zero
                                    // transaction number.
                                    errorMergedText += string.Format("{0} transactions had errors and were not saved.", saveErrors.Count());
                                    foreach (SaveTransactionError serviceError in saveErrors)
                                    {
                                        if (serviceError.TransactionNumber != 0)
                                        {
                                            errorMergedText += string.Format("\nTransaction Number {0}: {1}", serviceError.TransactionNumber, serviceError.ErrorMessage);
                                        }
                                    }
                                }
                                MessageWindow.Show(errorMergedText, "Warning", Images.Warning);
                            }

                            // Time and Expense transactions may have been saved therefore
                            // view may need to be refreshed.

                            App.Current.TimeExpenseWebSuiteModule.OnTransactionChanged(this, null);

                            // If warnings occurred there should be no attachments because all transactions
                            // were not saved.  So, the call to SaveAttachments and subsequent call to 
                            // SaveComplete will just refresh the data.

                            this.SaveAttachments();
                        }
                        else
                        {
                            // On failure the local edits are kept and nothing is reloaded.
                            MessageWindow.ShowResponseErrorMessage(e);
                        }
                    }
                };
            client.Approval_SaveTransactionsAsync(request, userState);
            client.CloseAsync();

            // Shown after the request has been started. The completion handler removes it with
            // NotBusy.
            App.Current.Busy(new TextBlock { Text = "Saving...", TextAlignment = System.Windows.TextAlignment.Left, Width = 175 });
        }

        /// <summary>
        /// A transaction locked by any view counts as an unsaved change. The command is notified on
        /// every call so that its enabled state follows both changed and HasErrors.
        /// </summary>
        private void UpdateChanged()
        {
            changed = Transactions.Any(t => t.LockedByView != ViewType.None);

            SaveCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Rebuilds all object errors from scratch: first everything is removed, then one error is
        /// added per error entry of each invalid transaction, with the transactions in ascending
        /// TransactionNumber order.
        /// </summary>
        private void UpdateErrors()
        {
            RemoveErrors();

            foreach (Transaction transaction in Transactions.Where(t => t.HasErrors).OrderBy(t => t.TransactionNumber))
            {
                foreach (KeyValuePair<String, String> errorDescription in transaction.AllErrors)
                {
                    // Each line reads the transaction number, project, task, user and short-format
                    // date, then the message. Example: "105 - ProjectA, TaskB, UserC, " followed
                    // by the date, a colon and the text.
                    String description = String.Format("{0} - ", transaction.TransactionNumber) +
                            String.Format("{0}, ", transaction.Project) +
                            String.Format("{0}, ", transaction.Task) +
                            String.Format("{0}, ", transaction.User) +
                            String.Format("{0:d}: ", transaction.TransactionDate) +
                            String.Format("{0}", errorDescription.Value);

                    // A null property name files the error at object level, which OnErrorsChanged
                    // turns into HasObjectErrors and ObjectErrors notifications.
                    AddError(null, description);
                }
            }
        }

        #region Helper Methods

        /// <summary>
        /// Extends the base notification so that views bound to the object-level error list refresh
        /// as well.
        /// </summary>
        protected override void OnErrorsChanged(String propertyName)
        {
            base.OnErrorsChanged(propertyName);

            if (String.IsNullOrWhiteSpace(propertyName))
            {
                // Data errors do not have a property but could have object errors which need to be
                // removed when data errors are refreshed.

                OnPropertyChanged("HasObjectErrors");
                OnPropertyChanged("ObjectErrors");
            }
        }

        #endregion

        #endregion

        #region Event Handling

        /// <summary>
        /// Forwards display option changes of the Approval module to the approval tab.
        /// </summary>
        private void ApprovalWebSuiteModule_ApprovalDisplayOptionsChanged(object sender, EventArgs e)
        {
            Approval.ApprovalDisplayOptionsChanged();
        }

        /// <summary>
        /// Hooks each newly added approval transaction. A clear event carries no NewItems, and no
        /// handler is removed here. A shared transaction that is also in other tab lists gets each
        /// of those handlers as well.
        /// </summary>
        private void ApprovalTransactions_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Transaction t in e.NewItems)
                {
                    t.PropertyChanged += ApprovalTransaction_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Reacts to an edit of any approval transaction. It rebuilds the object errors when errors
        /// may have changed, sets or clears the approval tab's error marker, and recomputes the
        /// changed flag.
        /// </summary>
        private void ApprovalTransaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty property name means all properties changed, so errors are rebuilt in that
            // case as well.
            if (String.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("HasErrors"))
            {
                UpdateErrors();
            }

            // The tab is marked only for invalid transactions that this view has locked. Invalid
            // transactions not locked by the approval view leave the marker cleared.
            if (ApprovalTransactions.Any(t => t.HasErrors && t.LockedByView == ViewType.ApprovalView))
            {
                Approval.AddObjectError(DataErrorMessages.Error);
            }
            else
            {
                Approval.RemoveObjectError(DataErrorMessages.Error);
            }

            UpdateChanged();
        }
        
        /// <summary>
        /// A company switch makes all loaded data obsolete, so everything is cleared and reloaded
        /// for the new company.
        /// </summary>
        private void Data_CompanyChanged(object sender, CompanyChangedEventArgs e)
        {
            ClearData();
            DisplayData();
        }

        /// <summary>
        /// Applies a new display mode to the root nodes of all four trees and to every shared
        /// transaction.
        /// </summary>
        private void Data_DisplayByChanged(Object sender, DisplayByChangedEventArgs e)
        {
            displayBy = e.NewDisplayBy;

            foreach (HierarchyNode node in ApprovalUserHierarchy)
            {
                node.DisplayBy = displayBy;
            }

            foreach (HierarchyNode node in ApprovalTaskHierarchy)
            {
                node.DisplayBy = displayBy;
            }

            foreach (HierarchyNode node in ReviewApprovedUserHierarchy)
            {
                node.DisplayBy = displayBy;
            }

            foreach (HierarchyNode node in ReviewApprovedTaskHierarchy)
            {
                node.DisplayBy = displayBy;
            }

            foreach (Transaction transaction in Transactions)
            {
                transaction.DisplayBy = displayBy;
            }

            // The error lines embed project, task and user text, so they are rebuilt after the
            // display mode changes.
            UpdateErrors();
        }

        /// <summary>
        /// Answers the application's question about unsaved work. It only ever sets true, so a
        /// positive answer from another listener is never reset to false here.
        /// </summary>
        private void Data_QueryUnsavedChanges(object sender, QueryUnsavedChangesEventArgs e)
        {
            if (Transactions.Any(t => t.LockedByView != ViewType.None))
            {
                e.UnsavedChanges = true;
            }
        }

        /// <summary>
        /// Loading is deferred while another module is current. Switching to the Approval module
        /// runs the pending load.
        /// </summary>
        private void Data_WebSuiteModuleChanged(object sender, WebSuiteModuleChangedEventArgs e)
        {
            if (e.NewWebSuiteModule == WebSuiteModule.Approval)
            {
                DisplayData();
            }
        }

        /// <summary>
        /// Decides what to load. Without approval permission nothing happens. Before initialization
        /// it initializes. Otherwise, while the Approval module is current, it fetches the selected
        /// tab's data unless that data has already been retrieved.
        /// </summary>
        private void DisplayData()
        {
            if (!App.Data.CurrentLoginUserCompany.ApprovalAllowed)
            {
                return;
            }

            // InitializeData ends by calling this method again, and then this branch fetches the
            // tab's data.
            if (dataInitialized)
            {
                if (App.Data.CurrentWebSuiteModule == WebSuiteModule.Approval)
                {
                    if (SelectedTab == Tab.Approval && !approvalDataRetrieved)
                    {
                        GetApprovalHierarchy();
                    }
                    else if (SelectedTab == Tab.Invoice && !invoiceDataRetrieved)
                    {
                        GetCustomerList();
                    }
                    else if (SelectedTab == Tab.Rejections && !rejectionsDataRetrieved)
                    {
                        GetRejectionTransactionSummaries();
                    }
                    else if (SelectedTab == Tab.ReviewApproved && !reviewApprovedDataRetrieved)
                    {
                        GetReviewApprovedHierarchy();
                    }
                }
            }
            else
            {
                InitializeData();
            }
        }

        /// <summary>
        /// Same handling as for approval transactions, applied to the invoice tab's list and its
        /// InvoiceView lock.
        /// </summary>
        private void InvoiceTransaction_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (String.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("HasErrors"))
            {
                UpdateErrors();
            }

            if (InvoiceTransactions.Any(t => t.HasErrors && t.LockedByView == ViewType.InvoiceView))
            {
                Invoice.AddObjectError(DataErrorMessages.Error);
            }
            else
            {
                Invoice.RemoveObjectError(DataErrorMessages.Error);
            }

            UpdateChanged();
        }

        /// <summary>
        /// Hooks each newly added invoice transaction so that its edits reach
        /// InvoiceTransaction_PropertyChanged.
        /// </summary>
        private void InvoiceTransactions_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Transaction t in e.NewItems)
                {
                    t.PropertyChanged += InvoiceTransaction_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Same handling as for approval transactions, applied to the rejections tab's list and its
        /// RejectionsView lock.
        /// </summary>
        private void RejectionTransaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (String.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("HasErrors"))
            {
                UpdateErrors();
            }

            if (RejectionTransactions.Any(t => t.HasErrors && t.LockedByView == ViewType.RejectionsView))
            {
                Rejections.AddObjectError(DataErrorMessages.Error);
            }
            else
            {
                Rejections.RemoveObjectError(DataErrorMessages.Error);
            }

            UpdateChanged();
        }

        /// <summary>
        /// Hooks each newly added rejection transaction so that its edits reach
        /// RejectionTransaction_PropertyChanged.
        /// </summary>
        private void RejectionTransactions_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Transaction t in e.NewItems)
                {
                    t.PropertyChanged += RejectionTransaction_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Same handling as for approval transactions, applied to the review-approved tab's list
        /// and its ReviewApprovedView lock.
        /// </summary>
        private void ReviewApprovedTransaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (String.IsNullOrWhiteSpace(e.PropertyName) || e.PropertyName.Equals("HasErrors"))
            {
                UpdateErrors();
            }

            if (ReviewApprovedTransactions.Any(t => t.HasErrors && t.LockedByView == ViewType.ReviewApprovedView))
            {
                ReviewApproved.AddObjectError(DataErrorMessages.Error);
            }
            else
            {
                ReviewApproved.RemoveObjectError(DataErrorMessages.Error);
            }

            UpdateChanged();
        }

        /// <summary>
        /// Hooks each newly added review-approved transaction so that its edits reach
        /// ReviewApprovedTransaction_PropertyChanged.
        /// </summary>
        private void ReviewApprovedTransactions_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Transaction t in e.NewItems)
                {
                    t.PropertyChanged += ReviewApprovedTransaction_PropertyChanged;
                }
            }
        }
        
        #endregion
    }
}
