/*
 * Maintains the list of rejected transactions and the reason messages for the selected one,
 * loading both through ProjectCostServiceClient and rebuilding the row controls when responses
 * arrive. Initialize reads the current company's ProjectSecurityEnabled flag to decide between two
 * paths. One path subscribes to the time/expense module events and fetches rejections; the other
 * shows a header message and empties the lists. It runs at construction and again on every company
 * change. Selecting a row highlights it and requests its reason messages, and the Guid in
 * currentGetReasonMessages lets only the latest such response fill the list. Display mode changes
 * are pushed into every existing row, and all global handlers are removed when the main view is
 * disposed.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    #region Using Directives

    using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
    using IxsaRen.ProjectCost.WebSuite.DataContracts;
    using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    #endregion



    /// <summary>
    /// Derives from Observable. Its two scalar properties raise change notifications through
    /// OnPropertyChanged, while the two collections notify through ObservableCollection.
    /// </summary>
    public class RejectionsViewModel : Observable
    {
        #region Members

        /// <summary>
        /// The row control currently chosen; null means nothing is selected. Assign it through
        /// SelectedRejectedTransaction so that row highlights stay in step.
        /// </summary>
        private RejectedTransactionRowControl selectedRejectedTransaction = null;

        // action variables
        // to ensure the current context is the last context
        private Guid currentGetReasonMessages = Guid.Empty;

        // property values
        private DisplayBy displayBy;
        /// <summary>
        /// Empty while approvals are enabled. Initialize sets a fixed notice when they are not.
        /// </summary>
        private string rejectionsHeaderMessage = string.Empty;

        #endregion



        #region Method - RejectionsViewModel

        /// <summary>
        /// Initializes a new instance of the <see cref="RejectionsViewModel"/> class.
        /// </summary>
        public RejectionsViewModel()
        {
            // initialize the models
            this.RejectedTransactionRowItems = new ObservableCollection<RejectedTransactionRowControl>();
            // Both collections are created once here and are only cleared and refilled afterwards,
            // so anything bound to them keeps the same instances.
            this.ReasonMessageRowItems = new ObservableCollection<ReasonMessageRowControl>();

            // initialize the commands
            this.OpenTransactionCommand = new DelegateCommand<OpenTransaction>(OpenTransactionCommandExecute, OpenTransactionCommandCanExecute);

            // initialize from data cache
            this.displayBy = App.Data.DisplayBy;

            // global events
            App.Current.ViewDisposed += new EventHandler<ViewDisposedEventArgs>(App_ViewDisposed);
            // These two handlers stay attached for the life of the instance. The module-event and
            // DisplayByChanged handlers are managed by Initialize instead, because they depend on
            // the company setting.
            App.Data.CompanyChanged += new EventHandler<CompanyChangedEventArgs>(Data_CompanyChanged);

            // initialize
            this.Initialize();
        }

        #endregion



        #region Properties

        /// <summary>
        /// Raises a change notification only when the value actually differs.
        /// </summary>
        public DisplayBy DisplayBy
        {
            get
            {
                return this.displayBy;
            }
            set
            {
                if (value != this.displayBy)
                {
                    this.displayBy = value;
                    this.OnPropertyChanged("DisplayBy");
                }
            }
        }

        /// <summary>
        /// Always raises a notification, even when assigned the same text.
        /// </summary>
        public string RejectionsHeaderMessage
        {
            get
            {
                return this.rejectionsHeaderMessage;
            }
            set
            {
                this.rejectionsHeaderMessage = value;
                this.OnPropertyChanged("RejectionsHeaderMessage");
            }
        }

        /// <summary>
        /// Handed to every ReasonMessageRowControl that is created, so all message rows share this
        /// one command and its CanExecute rule.
        /// </summary>
        public DelegateCommand<OpenTransaction> OpenTransactionCommand
        {
            get;
            private set;
        }

        public ObservableCollection<ReasonMessageRowControl> ReasonMessageRowItems
        {
            get;
            private set;
        }

        public ObservableCollection<RejectedTransactionRowControl> RejectedTransactionRowItems
        {
            get;
            private set;
        }

        /// <summary>
        /// Assigning a row walks every row. IsSelected becomes true only where TransactionNumber
        /// matches and is non-zero, and each match fetches reason messages. Assigning null gives
        /// transactionNumber 0, so every row is cleared. For example, choosing the row with
        /// TransactionNumber 42 highlights it, clears the rest and requests messages for 42.
        /// </summary>
        public RejectedTransactionRowControl SelectedRejectedTransaction
        {
            get
            {
                return this.selectedRejectedTransaction;
            }
            set
            {
                this.selectedRejectedTransaction = value;

                int transactionNumber = this.SelectedRejectedTransaction?.TransactionNumber ?? 0;

                foreach (RejectedTransactionRowControl rtrc in this.RejectedTransactionRowItems)
                {
                    // If two rows shared one number, each would start a request, and the
                    // currentGetReasonMessages check would keep only the later response.
                    rtrc.IsSelected = (transactionNumber != 0 && rtrc.TransactionNumber.Equals(this.SelectedRejectedTransaction.TransactionNumber));

                    if (rtrc.IsSelected)
                    {
                        this.GetReasonMessages(transactionNumber);
                    }
                }
            }
        }

        #endregion



        #region Event Consumption

        /// <summary>
        /// The lifted comparison is false when OpenTransaction is null, so such events are ignored.
        /// When no row has the number, the current selection is left as it was.
        /// </summary>
        private void App_TimeExpense_RejectionsSelected(object sender, OpenTransactionEventArgs e)
        {
            if (e.OpenTransaction?.TransactionNumber > 0)
            {
                RejectedTransactionRowControl rtr = this.RejectedTransactionRowItems.FirstOrDefault((t) => t.TransactionNumber.Equals(e.OpenTransaction.TransactionNumber));

                if (rtr != null)
                {
                    this.SelectedRejectedTransaction = rtr;
                }
            }
        }

        /// <summary>
        /// Any change to a rejection reloads the whole list rather than patching a single row.
        /// </summary>
        private void App_TimeExpense_RejectedTransactionChanged(object sender, RejectedTransactionChangedEventArgs e)
        {
            // refresh the rejections
            this.GetRejectedTransactions();
        }

        private void App_TimeExpense_TransactionChanged(object sender, TransactionChangedEventArgs e)
        {
            // Only changes that carry no date list trigger a reload; changes scoped to dates are
            // ignored here.
            if (e.AffectedDates == null)
            {
                // refresh the rejections
                this.GetRejectedTransactions();
            }
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Acts only when the main view is disposed, and then removes every handler the
            // constructor and Initialize attached. Removing with a new delegate works because
            // delegates compare equal by target and method.
            if (e.View == View.Main)
            {
                App.Current.TimeExpenseWebSuiteModule.RejectionsSelected -= new EventHandler<OpenTransactionEventArgs>(this.App_TimeExpense_RejectionsSelected);
                App.Current.TimeExpenseWebSuiteModule.RejectedTransactionChanged -= new EventHandler<RejectedTransactionChangedEventArgs>(this.App_TimeExpense_RejectedTransactionChanged);
                App.Current.TimeExpenseWebSuiteModule.TransactionChanged -= new EventHandler<TransactionChangedEventArgs>(this.App_TimeExpense_TransactionChanged);

                App.Current.ViewDisposed -= new EventHandler<ViewDisposedEventArgs>(this.App_ViewDisposed);
                App.Data.CompanyChanged -= new EventHandler<CompanyChangedEventArgs>(this.Data_CompanyChanged);
                App.Data.DisplayByChanged -= new EventHandler<DisplayByChangedEventArgs>(this.Data_DisplayByChanged);
            }
        }

        private void Data_CompanyChanged(object sender, CompanyChangedEventArgs e)
        {
            // A different company may have a different ProjectSecurityEnabled value, so the whole
            // enable-or-disable decision runs again.
            this.Initialize();
        }

        private void Data_DisplayByChanged(object sender, DisplayByChangedEventArgs e)
        {
            // The stored value is updated first so that rows built by later responses pick it up.
            // Existing rows in both lists are then updated in place.
            this.DisplayBy = e.NewDisplayBy;

            foreach (RejectedTransactionRowControl row in this.RejectedTransactionRowItems)
            {
                row.DisplayBy = this.DisplayBy;
            }

            foreach (ReasonMessageRowControl row in this.ReasonMessageRowItems)
            {
                row.DisplayBy = this.DisplayBy;
            }
        }

        #endregion



        #region Server Calls - GetReasonMessages

        private void GetReasonMessages(int transactionNumber)
        {
            AsyncUserState input = new AsyncUserState();
            // Any earlier request still in flight now fails the IsCurrentContext check in its
            // completion handler, so a slow old response cannot overwrite newer messages.
            this.currentGetReasonMessages = input.CurrentRequest;

            GetReasonMessagesRequest request = new GetReasonMessagesRequest()
            {
                Context = App.Data.GetEncryptedSessionContext(),
                TransactionNumber = transactionNumber,
            };

            ProjectCostServiceClient client = new ProjectCostServiceClient();
            client.GetReasonMessagesCompleted += delegate(object s, GetReasonMessagesCompletedEventArgs e)
            {
                // The client is closed as soon as the response arrives, before the result is
                // examined.
                client.CloseAsync(e.UserState);
                client = null;

                // App > if the user is still logged in
                // CurrentRequest > if the current request is still the last request
                // CheckErrors > if there are no errors with the call
                if ((App.LoggedIn) && (input.IsCurrentContext(this.currentGetReasonMessages)) && (IxsaRen.ProjectCost.WebSuite.Client.ProjectCostServiceClient.CheckErrors(e)))
                {
                    // On failure the server error is shown through MessageWindow and no rows are
                    // added.
                    if (e.Result.Success)
                    {
                        this.ReasonMessageRowItems.Clear();

                        foreach (ReasonMessage reasonMessage in e.Result.ReasonMessages)
                        {
                            // Passing the current Count gives each message row its zero-based
                            // position: 0, 1, 2 in arrival order.
                            ReasonMessageRowControl rmr = new ReasonMessageRowControl(this.ReasonMessageRowItems.Count)
                            {
                                DisplayBy = this.DisplayBy,
                                OpenTransactionCommand = this.OpenTransactionCommand,
                                ReasonMessage = reasonMessage
                            };

                            this.ReasonMessageRowItems.Add(rmr);
                        }
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.GetReasonMessagesAsync(request, input);

            // Runs right after the call starts and before any response, so the previous
            // transaction's messages vanish at once while the new ones load.
            this.ReasonMessageRowItems.Clear();
        }

        #endregion



        #region Server Calls - GetRejectedTransactions

        /// <summary>
        /// Does nothing unless project security is enabled for the current company. When it is,
        /// both lists are emptied immediately and the full rejection set is requested.
        /// </summary>
        private void GetRejectedTransactions()
        {
            if (App.Data.CurrentCompany.ProjectSecurityEnabled)
            {
                this.RejectedTransactionRowItems.Clear();
                this.ReasonMessageRowItems.Clear();

                Request request = new Request()
                {
                    Context = App.Data.GetEncryptedSessionContext()
                };

                // Unlike GetReasonMessages, no Guid is kept in a field; the completion handler
                // calls IsCurrentContext with no argument.
                AsyncUserState input = new AsyncUserState();

                ProjectCostServiceClient client = new ProjectCostServiceClient();
                client.TimeExpense_GetRejectedTransactionsCompleted += delegate(object s, TimeExpense_GetRejectedTransactionsCompletedEventArgs e)
                    {
                        client.CloseAsync();
                        client = null;

                        // App > if the user is still logged in
                        // CurrentRequest > if the current request is still the last request
                        // CheckErrors > if there are no errors with the call
                        if ((App.LoggedIn) && (input.IsCurrentContext()) && (IxsaRen.ProjectCost.WebSuite.Client.ProjectCostServiceClient.CheckErrors(e)))
                        {
                            if (e.Result.Success)
                            {
                                // The module is told whether any rejection exists before the rows
                                // are rebuilt. Count() > 0 is false for an empty result.
                                App.Current.TimeExpenseWebSuiteModule.OnHasRejectionsChanged(this, (e.Result.RejectedTransactions.Count() > 0));
                                
                                // Clearing just before the rebuild makes each successful response
                                // replace the list rather than append to it.
                                this.RejectedTransactionRowItems.Clear();

                                foreach (RejectedTransaction rt in e.Result.RejectedTransactions)
                                {
                                    // RowNumber takes the current Count, so rows are numbered 0,
                                    // 1, 2 and alternate between white and striped. The
                                    // initializer sets DisplayBy first, and each project or task
                                    // value then reruns the row's display update.
                                    RejectedTransactionRowControl rtr = new RejectedTransactionRowControl(this.RejectedTransactionRowItems.Count)
                                    {
                                        DisplayBy = this.DisplayBy,
                                        Expense = rt.ExpenseAmount,
                                        ProjectDescription = rt.ProjectDescription,
                                        ProjectId = rt.ProjectId,
                                        TaskDescription = rt.TaskDescription,
                                        TaskId = rt.TaskId,
                                        TaskNumber = rt.TaskNumber,
                                        Time = rt.Hours,
                                        TransactionDate = rt.TransactionDate,
                                        TransactionDescription = rt.TransactionDescription,
                                        TransactionNumber = rt.TransactionNumber,
                                        TransactionType = rt.TransactionType,
                                        UserId = rt.UserId,
                                    };

                                    this.RejectedTransactionRowItems.Add(rtr);
                                }
                            }
                            else
                            {
                                MessageWindow.ShowResponseErrorMessage(e);
                            }
                        }
                    };
                client.TimeExpense_GetRejectedTransactionsAsync(request);
            }
        }

        #endregion



        #region Initialize

        /// <summary>
        /// Each handler is removed before it is added, so repeated calls, such as after a company
        /// change, never attach the same handler twice. Removing a handler that is not attached
        /// does nothing.
        /// </summary>
        private void Initialize()
        {
            if (App.Data.CurrentCompany.ProjectSecurityEnabled)
            {
                this.RejectionsHeaderMessage = string.Empty;

                // global events
                App.Data.DisplayByChanged -= new EventHandler<DisplayByChangedEventArgs>(Data_DisplayByChanged);
                App.Current.TimeExpenseWebSuiteModule.RejectionsSelected -= new EventHandler<OpenTransactionEventArgs>(App_TimeExpense_RejectionsSelected);
                App.Current.TimeExpenseWebSuiteModule.RejectedTransactionChanged -= new EventHandler<RejectedTransactionChangedEventArgs>(this.App_TimeExpense_RejectedTransactionChanged);
                App.Current.TimeExpenseWebSuiteModule.TransactionChanged -= new EventHandler<TransactionChangedEventArgs>(App_TimeExpense_TransactionChanged);
                App.Data.DisplayByChanged += new EventHandler<DisplayByChangedEventArgs>(Data_DisplayByChanged);
                App.Current.TimeExpenseWebSuiteModule.RejectionsSelected += new EventHandler<OpenTransactionEventArgs>(App_TimeExpense_RejectionsSelected);
                App.Current.TimeExpenseWebSuiteModule.RejectedTransactionChanged += new EventHandler<RejectedTransactionChangedEventArgs>(this.App_TimeExpense_RejectedTransactionChanged);
                App.Current.TimeExpenseWebSuiteModule.TransactionChanged += new EventHandler<TransactionChangedEventArgs>(App_TimeExpense_TransactionChanged);

                this.GetRejectedTransactions();
            }
            else
            {
                // The ViewDisposed and CompanyChanged handlers stay attached, so a later company
                // change can enable the view again. The selection is reset before both lists are
                // emptied.
                this.RejectionsHeaderMessage = "Approvals not registered or enabled";

                App.Data.DisplayByChanged -= new EventHandler<DisplayByChangedEventArgs>(Data_DisplayByChanged);
                App.Current.TimeExpenseWebSuiteModule.RejectionsSelected -= new EventHandler<OpenTransactionEventArgs>(this.App_TimeExpense_RejectionsSelected);
                App.Current.TimeExpenseWebSuiteModule.RejectedTransactionChanged -= new EventHandler<RejectedTransactionChangedEventArgs>(this.App_TimeExpense_RejectedTransactionChanged);
                App.Current.TimeExpenseWebSuiteModule.TransactionChanged -= new EventHandler<TransactionChangedEventArgs>(App_TimeExpense_TransactionChanged);

                this.SelectedRejectedTransaction = null;
                this.RejectedTransactionRowItems.Clear();
                this.ReasonMessageRowItems.Clear();
            }
        }

        #endregion



        #region OpenTransactionCommand

        /// <summary>
        /// Allows only an existing transaction with a positive number whose ReasonMessage has a
        /// positive RespondToMessageNumber. A null argument fails the first test.
        /// </summary>
        private bool OpenTransactionCommandCanExecute(OpenTransaction openTransaction)
        {
            // check for an existing transaction number
            // OpenType corresponds to the existing/new nature
            // ReasonMessage.RespondToMessageNumber must exist for a response
            return ((openTransaction?.TransactionNumber > 0) && (openTransaction?.OpenType == OpenType.OpenExisting) && (openTransaction?.ReasonMessage.RespondToMessageNumber > 0));
        }

        private void OpenTransactionCommandExecute(OpenTransaction openTransaction)
        {
            // Checks CanExecute again so that a direct Execute call cannot skip the rule. Expense
            // transactions go to OnExpenseSelected, Time transactions to OnTimeSelected, and any
            // other type does nothing.
            if (this.OpenTransactionCommand.CanExecute(openTransaction))
            {
                if (openTransaction.TransactionType == TransactionType.Expense)
                {
                    App.Current.TimeExpenseWebSuiteModule.OnExpenseSelected(this, openTransaction);
                }
                else if (openTransaction.TransactionType == TransactionType.Time)
                {
                    App.Current.TimeExpenseWebSuiteModule.OnTimeSelected(this, openTransaction);
                }
            }
        }

        #endregion
    }
}
