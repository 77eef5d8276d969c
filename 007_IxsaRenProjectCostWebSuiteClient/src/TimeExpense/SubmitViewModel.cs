/*
 * Backs the Submit tab of the time and expense module. It lists submissions fetched page by page
 * from the project cost service, filters the selected submission by transaction type and date
 * range, and submits the ticked transactions of the unsubmitted submission. Company, user, tab and
 * transaction events set dataStale and call Refresh, which reloads the list only while the Submit
 * tab is selected and otherwise just updates the module's has-unsubmitted flag. A completion
 * handler acts only when AsyncUserState.IsCurrentContext returns true for the recorded request id.
 * The onRefreshDiscardSelected flag decides whether ticked transactions survive a reload, via
 * selectedTransactionNumbers.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public class SubmitViewModel : Observable
    {
        /// <summary>
        /// Holds the error text that CheckDateRange adds and removes on DateRangeEnd, so both calls
        /// use the same message.
        /// </summary>
        private static class DataErrorMessages
        {
            public const string InvalidDateRange = "End date cannot be earlier than the start date";
        }

        /// <summary>
        /// User-entered bounds. Null means that side of the range is open.
        /// </summary>
        private DateTime? dateRangeEndField;

        private DateTime? dateRangeStartField;

        /// <summary>
        /// Bounds actually passed to Submission.SetActiveTransactions. They are MinValue and
        /// MaxValue whenever a bound is null or the range is invalid.
        /// </summary>
        private DateTime effectiveDateRangeEnd;

        private DateTime effectiveDateRangeStart;

        private IncludeTransactionType includeTransactionTypeField;

        private Submission selectedSubmissionField;

        private SubmissionTransaction selectedSubmissionTransactionField;

        /// <summary>
        /// Holds the numbers of ticked transactions captured by Refresh before a reload.
        /// GetSubmissionList hands them only to the new unsubmitted Submission, so the ticks can be
        /// restored.
        /// </summary>
        private Collection<int> selectedTransactionNumbers;

        /// <summary>
        /// The submission with a null SubmissionDateTime from the latest first-page load. Its
        /// PropertyChanged is watched so SubmitCommand re-evaluates when HasSubmitted changes.
        /// </summary>
        private Submission unsubmittedSubmissionField;

        private bool isBusyField;

        private string companyId;

        private string userId;

        /// <summary>
        /// Every GetSubmissionList call, first page or further page, overwrites this field.
        /// Completions are checked against its value at the time they arrive.
        /// </summary>
        private Guid currentGetSubmissionListRequest = Guid.Empty;

        /// <summary>
        /// Guid.Empty means no save is pending. SubmitCommandCanExecute requires Empty.
        /// </summary>
        private Guid currentSaveSubmissionTransactionsRequestField = Guid.Empty;

        /// <summary>
        /// Starts true so the first Refresh made with the Submit tab selected loads the list. A
        /// successful first-page or later-page load clears it.
        /// </summary>
        private bool dataStale = true;

        /// <summary>
        /// When true, Refresh throws away ticks instead of capturing them. A company or user
        /// change, the refresh command and a successful save set it. A transaction change leaves it
        /// as it was.
        /// </summary>
        private bool onRefreshDiscardSelected = true;

        public SubmitViewModel()
        {
            // These ids are stored so the change handlers can ignore events that repeat the
            // current company or user.
            companyId = App.Data.CurrentCompany.CompanyId;
            userId = App.Data.CurrentUser.UserId;

            SubmissionList = new ObservableCollection<Submission>();
            App.Data.CompanyChanged += Data_CompanyChanged;
            App.Data.DisplayByChanged += Data_DisplayByChanged;
            App.Data.QueryUnsavedChanges += Data_QueryUnsavedChanges;
            App.Current.TimeExpenseWebSuiteModule.TransactionChanged += TimeExpenseWebSuiteModule_TransactionChanged;
            App.Data.UserChanged += Data_UserChanged;
            App.Current.TimeExpenseWebSuiteModule.SelectedTabChanged += TimeExpenseWebSuiteModule_SelectedTabChanged;
            App.Current.ViewDisposed += App_ViewDisposed;

            // Both bounds start open, so filtering initially covers all dates.
            effectiveDateRangeEnd = DateTime.MaxValue;
            effectiveDateRangeStart = DateTime.MinValue;

            RefreshCommand = new DelegateCommand(RefreshCommandExecute);

            RowDoubleClickCommand = new DelegateCommand<System.Windows.Controls.DataGridRow>(
                RowDoubleClickCommandExecute,
                RowDoubleClickCommandCanExecute);

            SubmitCommand = new DelegateCommand(SubmitCommandExecute, SubmitCommandCanExecute);

            selectedTransactionNumbers = new Collection<int>();
            // The setter only acts when the type is not already All. When it acts, it raises
            // change notifications for all three flags.
            IncludeTransactionTypeAll = true;
            // SelectedSubmission is still null here, so this call has no effect until a submission
            // is selected.
            SetActiveTransactions();
        }

        public DateTime? DateRangeEnd
        {
            get => dateRangeEndField;
            set
            {
                if (value != DateRangeEnd)
                {
                    dateRangeEndField = value;
                    OnPropertyChanged(nameof(DateRangeEnd));
                    // Every change re-validates the pair and refilters the selected submission.
                    CheckDateRange();
                }
            }
        }

        public DateTime? DateRangeStart
        {
            get => dateRangeStartField;
            set
            {
                if (value != DateRangeStart)
                {
                    dateRangeStartField = value;
                    OnPropertyChanged(nameof(DateRangeStart));
                    // Same re-validation as DateRangeEnd, because either bound can make the range
                    // invalid.
                    CheckDateRange();
                }
            }
        }

        public IncludeTransactionType IncludeTransactionType
        {
            get => includeTransactionTypeField;
            private set
            {
                if (value != IncludeTransactionType)
                {
                    includeTransactionTypeField = value;
                    OnPropertyChanged(nameof(IncludeTransactionType));
                }
            }
        }

        /// <summary>
        /// The three Include flags behave like radio buttons over IncludeTransactionType. Setting a
        /// flag to false is ignored. Setting one to true switches the type, notifies all three
        /// flags and refilters the selected submission.
        /// </summary>
        public bool IncludeTransactionTypeAll
        {
            get => IncludeTransactionType == IncludeTransactionType.All;
            set
            {
                if (value && !IncludeTransactionTypeAll)
                {
                    IncludeTransactionType = IncludeTransactionType.All;
                    OnPropertyChanged(nameof(IncludeTransactionTypeAll));
                    OnPropertyChanged(nameof(IncludeTransactionTypeExpense));
                    OnPropertyChanged(nameof(IncludeTransactionTypeTime));
                    SetActiveTransactions();
                }
            }
        }

        public bool IncludeTransactionTypeExpense
        {
            get => IncludeTransactionType == IncludeTransactionType.Expense;
            set
            {
                if (value && !IncludeTransactionTypeExpense)
                {
                    IncludeTransactionType = IncludeTransactionType.Expense;
                    OnPropertyChanged(nameof(IncludeTransactionTypeAll));
                    OnPropertyChanged(nameof(IncludeTransactionTypeExpense));
                    OnPropertyChanged(nameof(IncludeTransactionTypeTime));
                    SetActiveTransactions();
                }
            }
        }

        public bool IncludeTransactionTypeTime
        {
            get => IncludeTransactionType == IncludeTransactionType.Time;
            set
            {
                if (value && !IncludeTransactionTypeTime)
                {
                    IncludeTransactionType = IncludeTransactionType.Time;
                    OnPropertyChanged(nameof(IncludeTransactionTypeAll));
                    OnPropertyChanged(nameof(IncludeTransactionTypeExpense));
                    OnPropertyChanged(nameof(IncludeTransactionTypeTime));
                    SetActiveTransactions();
                }
            }
        }

        public bool IsBusy
        {
            get => isBusyField;
            private set
            {
                if (value != IsBusy)
                {
                    isBusyField = value;
                    OnPropertyChanged(nameof(IsBusy));
                }
            }
        }

        public DelegateCommand RefreshCommand { get; private set; }

        public DelegateCommand<System.Windows.Controls.DataGridRow> RowDoubleClickCommand { get; private set; }

        public Submission SelectedSubmission
        {
            get => selectedSubmissionField;
            set
            {
                if (value != SelectedSubmission)
                {
                    // A row whose IsGetMoreSubmissions is set is a paging placeholder, not a real
                    // submission. Choosing it requests the page after its LastSubmissionDateTime,
                    // unless RetrievingSubmissions shows a fetch is already running. The stored
                    // selection is not changed.
                    if (value != null)
                    {
                        if (value.IsGetMoreSubmissions)
                        {
                            if (!value.RetrievingSubmissions)
                            {
                                GetSubmissionList(value.LastSubmissionDateTime);
                            }
                        }
                        else
                        {
                            selectedSubmissionField = value;
                            SetActiveTransactions();
                        }
                        // Selected() is called on the placeholder as well as on real submissions.
                        value.Selected();
                    }
                    else
                    {
                        selectedSubmissionField = value;
                    }
                    // Raised even when the placeholder was chosen and the field kept its old
                    // value, so bindings re-read the property and get the previous submission
                    // back.
                    OnPropertyChanged(nameof(SelectedSubmission), true);
                }
            }
        }

        public SubmissionTransaction SelectedSubmissionTransaction
        {
            get => selectedSubmissionTransactionField;
            set
            {
                if (value != SelectedSubmissionTransaction)
                {
                    selectedSubmissionTransactionField = value;
                    OnPropertyChanged(nameof(SelectedSubmissionTransaction));
                }
            }
        }

        public bool ShowBillingDescription => App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.DefaultSubmitShowBillingDescription;

        public ObservableCollection<Submission> SubmissionList { get; private set; }

        public DelegateCommand SubmitCommand { get; private set; }

        private Guid CurrentSaveSubmissionTransactionsRequest
        {
            get => currentSaveSubmissionTransactionsRequestField;
            // SubmitCommandCanExecute depends on this id, so every change re-queries the command.
            set
            {
                if (value != CurrentSaveSubmissionTransactionsRequest)
                {
                    currentSaveSubmissionTransactionsRequestField = value;
                    SubmitCommand.OnCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// All counts as including both expenses and time, for the filters passed to
        /// SetActiveTransactions.
        /// </summary>
        private bool IncludeExpense => IncludeTransactionType == IncludeTransactionType.All || IncludeTransactionType == IncludeTransactionType.Expense;

        private bool IncludeTime => IncludeTransactionType == IncludeTransactionType.All || IncludeTransactionType == IncludeTransactionType.Time;

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Clears cached references and removes each of the seven subscriptions made in the
            // constructor.
            if (e.View == View.Main)
            {
                selectedSubmissionField = null;
                selectedTransactionNumbers = null;
                unsubmittedSubmissionField = null;
                App.Data.CompanyChanged -= Data_CompanyChanged;
                App.Data.DisplayByChanged -= Data_DisplayByChanged;
                App.Data.QueryUnsavedChanges -= Data_QueryUnsavedChanges;
                App.Current.TimeExpenseWebSuiteModule.TransactionChanged -= TimeExpenseWebSuiteModule_TransactionChanged;
                App.Data.UserChanged -= Data_UserChanged;
                App.Current.TimeExpenseWebSuiteModule.SelectedTabChanged -= TimeExpenseWebSuiteModule_SelectedTabChanged;
                App.Current.ViewDisposed -= App_ViewDisposed;
            }
        }

        /// <summary>
        /// Resets both effective bounds first, so an invalid range filters nothing out. For
        /// example, start 10 May with end 3 May adds the error and keeps MinValue/MaxValue. Start 3
        /// May with end 10 May removes the error and filters on those dates. The selected
        /// submission is refiltered in either case.
        /// </summary>
        private void CheckDateRange()
        {
            effectiveDateRangeEnd = DateTime.MaxValue;
            effectiveDateRangeStart = DateTime.MinValue;
            if (DateRangeStart != null && DateRangeEnd != null && DateRangeEnd < DateRangeStart)
            {
                AddError("DateRangeEnd", DataErrorMessages.InvalidDateRange);
            }
            else
            {
                RemoveError("DateRangeEnd", DataErrorMessages.InvalidDateRange);
                if (DateRangeStart != null)
                {
                    effectiveDateRangeStart = (DateTime)DateRangeStart;
                }
                if (DateRangeEnd != null)
                {
                    effectiveDateRangeEnd = (DateTime)DateRangeEnd;
                }
            }
            SetActiveTransactions();
        }

        private void Data_CompanyChanged(object sender, CompanyChangedEventArgs e)
        {
            // Compared case-insensitively. Only a real change forces a reload, and ticks are
            // discarded because they belonged to the old company.
            if (!e.NewCompanyId.Equals(companyId, StringComparison.OrdinalIgnoreCase))
            {
                companyId = e.NewCompanyId;
                dataStale = true;
                onRefreshDiscardSelected = true;
                Refresh();
            }
        }

        private void Data_DisplayByChanged(object sender, DisplayByChangedEventArgs e)
        {
            // Pushes the new display setting into every loaded transaction without going back to
            // the service.
            foreach (var submission in SubmissionList)
            {
                foreach (var transaction in submission.Transactions)
                {
                    transaction.DisplayBy = e.NewDisplayBy;
                }
            }
        }

        private void Data_QueryUnsavedChanges(object sender, QueryUnsavedChangesEventArgs e)
        {
            // Only ticked changes on the unsubmitted submission count as unsaved. The null check
            // treats a missing submission as no changes.
            if (unsubmittedSubmissionField?.HasSubmitted == true)
            {
                e.UnsavedChanges = true;
            }
        }

        private void Data_UserChanged(object sender, UserChangedEventArgs e)
        {
            if (!e.NewUserId.Equals(userId, StringComparison.OrdinalIgnoreCase))
            {
                userId = e.NewUserId;
                dataStale = true;
                onRefreshDiscardSelected = true;
                Refresh();
            }
        }

        /// <summary>
        /// Requests the first page only to report whether an unsubmitted submission with
        /// transactions exists. It is used when Refresh does not reload, and SubmissionList is left
        /// untouched.
        /// </summary>
        private void GetHasUnsubmitted()
        {
            var requestObject = new GetSubmissionListRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                StartFrom = null
            };

            var userState = new AsyncUserState();

            // The id is kept in a local, so later requests from this object cannot change what
            // this completion is checked against.
            var currentRequest = userState.CurrentRequest;

            ProjectCostServiceClient client = new ProjectCostServiceClient();

            client.TimeExpense_GetSubmissionListCompleted += (client_s, client_e) =>
            {
                client.CloseAsync(client_e.UserState);

                client = null;

                if (App.LoggedIn && ProjectCostServiceClient.CheckErrors(client_e))
                {
                    if (userState.IsCurrentContext(currentRequest))
                    {
                        if (client_e.Result.Success)
                        {
                            // If no submission has a null SubmissionDateTime, the lifted
                            // comparison null > 0 yields false.
                            App.Current.TimeExpenseWebSuiteModule.OnHasUnsubmittedChanged(
                                this,
                                client_e.Result.Submissions.FirstOrDefault(sl => sl.SubmissionDateTime == null)?.TransactionCount > 0);
                        }
                        else
                        {
                            MessageWindow.ShowResponseErrorMessage(client_e);
                        }
                    }
                }
            };
            client.TimeExpense_GetSubmissionListAsync(requestObject, userState);
        }

        /// <summary>
        /// A null startFrom loads the first page and completes the setup of the unsubmitted
        /// submission. A date loads the page after that date and appends it after the rows already
        /// listed.
        /// </summary>
        private void GetSubmissionList(DateTime? startFrom)
        {
            var requestObject = new GetSubmissionListRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                StartFrom = startFrom
            };

            var userState = new AsyncUserState();

            currentGetSubmissionListRequest = userState.CurrentRequest;

            ProjectCostServiceClient client = new ProjectCostServiceClient();

            client.TimeExpense_GetSubmissionListCompleted += (client_s, client_e) =>
            {
                client.CloseAsync(client_e.UserState);

                client = null;

                if (App.LoggedIn && ProjectCostServiceClient.CheckErrors(client_e))
                {
                    if (userState.IsCurrentContext(currentGetSubmissionListRequest))
                    {
                        if (client_e.Result.Success)
                        {
                            DateTime? lastSubmissionDateTime = null;

                            // The old paging placeholder is removed so the new rows follow the
                            // last real submission. A fresh placeholder is added at the end if the
                            // service reports more.
                            var getMoreSubmissionsRow = SubmissionList.FirstOrDefault(sl => sl.IsGetMoreSubmissions);
                            if (getMoreSubmissionsRow != null)
                            {
                                SubmissionList.Remove(getMoreSubmissionsRow);
                            }

                            foreach (var eSubmission in client_e.Result.Submissions)
                            {
                                // Only the unsubmitted submission, the one with a null
                                // SubmissionDateTime, receives the captured transaction numbers so
                                // its ticks can be restored.
                                var submission = new Submission(eSubmission, eSubmission.SubmissionDateTime == null ? selectedTransactionNumbers : null);
                                // New rows are filtered with the current type and date settings,
                                // matching what SetActiveTransactions applies to the selection.
                                submission.SetActiveTransactions(IncludeTime, IncludeExpense, effectiveDateRangeStart, effectiveDateRangeEnd);
                                SubmissionList.Add(submission);
                                // Ends as the last row's date, which becomes the StartFrom of the
                                // next page when the placeholder is chosen.
                                lastSubmissionDateTime = eSubmission.SubmissionDateTime;
                            }

                            if (client_e.Result.HasMoreSubmissions)
                            {
                                SubmissionList.Add(new Submission(lastSubmissionDateTime));
                            }

                            if (startFrom == null)
                            {
                                // Selects the unsubmitted submission, or null if the page has
                                // none.
                                SelectedSubmission = SubmissionList.FirstOrDefault(sl => sl.IsUnsubmitted);
                                unsubmittedSubmissionField = SubmissionList.FirstOrDefault(sl => sl.IsUnsubmitted);

                                if (unsubmittedSubmissionField != null)
                                {
                                    // Refresh removes this handler before dropping the submission,
                                    // so only the current one stays hooked.
                                    unsubmittedSubmissionField.PropertyChanged += UnsubmittedSubmissionField_PropertyChanged;
                                }

                                App.Current.TimeExpenseWebSuiteModule.OnHasUnsubmittedChanged(
                                    this,
                                    unsubmittedSubmissionField?.TransactionCount > 0);
                            }

                            // After this, SubmitCommand can become executable, and later Refresh
                            // calls take the GetHasUnsubmitted branch until something sets
                            // dataStale again.
                            dataStale = false;
                            onRefreshDiscardSelected = false;
                        }
                        else
                        {
                            MessageWindow.ShowResponseErrorMessage(client_e);
                        }
                    }
                }
            };
            client.TimeExpense_GetSubmissionListAsync(requestObject, userState);
        }

        private void Refresh()
        {
            if (App.Data.CurrentCompany.SubmissionsEnabled)
            {
                // dataStale or the company setting may have just changed, so the command is
                // re-queried on every call.
                SubmitCommand.OnCanExecuteChanged();

                // A stale list is reloaded only while the Submit tab is selected. Otherwise
                // dataStale stays true and the reload happens when the tab is next selected.
                if (dataStale && App.Current.TimeExpenseWebSuiteModule.SelectedTab == Tab.Submit)
                {
                    // Cleared first, so a refresh that discards ticks restores none.
                    selectedTransactionNumbers.Clear();
                    if (unsubmittedSubmissionField != null)
                    {
                        if (!onRefreshDiscardSelected)
                        {
                            // Capture the current selections so they can be restored after refreshing.

                            foreach (var subTransaction in unsubmittedSubmissionField.Transactions.Where(t => t.Submit))
                            {
                                selectedTransactionNumbers.Add(subTransaction.TransactionNumber);
                            }
                        }
                        // The handler is detached before the reference is dropped, so the old
                        // submission no longer re-queries SubmitCommand.
                        unsubmittedSubmissionField.PropertyChanged -= UnsubmittedSubmissionField_PropertyChanged;
                        unsubmittedSubmissionField = null;
                    }
                    // Resetting the id means a save still in flight is no longer the recorded
                    // request, and it re-enables submitting once loaded.
                    CurrentSaveSubmissionTransactionsRequest = Guid.Empty;
                    IsBusy = false;
                    SelectedSubmission = null;
                    SubmissionList.Clear();
                    SubmissionList.Add(new Submission());
                    GetSubmissionList(null);
                }
                else
                {
                    GetHasUnsubmitted();
                }
            }
            else
            {
                // With submissions disabled, the list is emptied and the module is told there is
                // nothing unsubmitted.
                SubmissionList.Clear();
                App.Current.TimeExpenseWebSuiteModule.OnHasUnsubmittedChanged(this, false);
            }
        }

        private void RefreshCommandExecute()
        {
            // The callback reloads only on false, which both the Discard Changes button and the
            // no-changes path supply. Cancel returns null and leaves everything as it is.
            Action<object> messageWindowClosed = returnValue =>
            {
                if ((returnValue as bool?) == false)
                {
                    dataStale = true;
                    onRefreshDiscardSelected = true;
                    Refresh();
                }
            };

            // A confirmation is shown only when the unsubmitted submission has ticked changes that
            // a reload would lose.
            if (unsubmittedSubmissionField?.HasSubmitted == true)
            {
                MessageWindow.Show("Changes are not saved", "Confirm", Images.Warning, messageWindowClosed, new MessageWindowItem("Discard Changes", false), new MessageWindowItem("Cancel", null));
            }
            else
            {
                messageWindowClosed(false);
            }
        }

        private bool RowDoubleClickCommandCanExecute(System.Windows.Controls.DataGridRow dataGridRow)
        {
            return dataGridRow != null;
        }

        private void RowDoubleClickCommandExecute(System.Windows.Controls.DataGridRow dataGridRow)
        {
            // CanExecute is checked again because the command can be invoked directly with a null
            // row. A row whose DataContext is not a SubmissionTransaction is ignored.
            if (RowDoubleClickCommand.CanExecute(dataGridRow))
            {
                (dataGridRow.DataContext as SubmissionTransaction)?.OpenTransaction();
            }
        }

        /// <summary>
        /// Only the selected submission is refiltered here. Other rows are filtered when they load
        /// or when they are selected.
        /// </summary>
        private void SetActiveTransactions()
        {
            SelectedSubmission?.SetActiveTransactions(IncludeTime, IncludeExpense, effectiveDateRangeStart, effectiveDateRangeEnd);
        }

        private bool SubmitCommandCanExecute()
        {
            // Submitting needs a loaded, current list, no save pending, and ticks flagged through
            // HasSubmitted on the unsubmitted submission.
            return !dataStale && CurrentSaveSubmissionTransactionsRequest.Equals(Guid.Empty) && unsubmittedSubmissionField?.HasSubmitted == true;
        }

        private void SubmitCommandExecute()
        {
            var requestObject = new SaveSubmissionTransactionsRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                SubmissionDateTime = DateTime.Now.ToUnspecifiedKind()
            };

            requestObject.TransactionNumbers = new ObservableCollection<int>();

            // Only transactions whose Submit flag is set are sent.
            foreach (var transactionNumber in unsubmittedSubmissionField.Transactions.Where(t => t.Submit).Select(t => t.TransactionNumber))
            {
                requestObject.TransactionNumbers.Add(transactionNumber);
            }

            var userState = new AsyncUserState();

            // Recording the id disables SubmitCommand until the completion resets it.
            CurrentSaveSubmissionTransactionsRequest = userState.CurrentRequest;

            ProjectCostServiceClient client = new ProjectCostServiceClient();

            client.TimeExpense_SaveSubmissionTransactionsCompleted += (client_s, client_e) =>
            {
                client.CloseAsync(client_e.UserState);

                client = null;

                if ((App.LoggedIn) && (ProjectCostServiceClient.CheckErrors(client_e)))
                {
                    if (userState.IsCurrentContext(CurrentSaveSubmissionTransactionsRequest))
                    {
                        // Busy state and the pending id are cleared before Success is checked, so
                        // a failed save re-enables the button.
                        IsBusy = false;

                        CurrentSaveSubmissionTransactionsRequest = Guid.Empty;

                        if (client_e.Result.Success)
                        {
                            // The submitted transactions are no longer unsubmitted, so the list is
                            // reloaded with ticks discarded.
                            dataStale = true;
                            onRefreshDiscardSelected = true;
                            Refresh();
                        }
                        else
                        {
                            MessageWindow.ShowResponseErrorMessage(client_e);
                        }
                    }
                }
            };
            client.TimeExpense_SaveSubmissionTransactionsAsync(requestObject, userState);
            // Set after the call is started. The completion clears it only if its request is still
            // current.
            IsBusy = true;
        }

        private void TimeExpenseWebSuiteModule_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            if (e.SelectedTab == Tab.Submit)
            {
                // Selecting the tab is what triggers a deferred reload when dataStale was set
                // while the tab was hidden.
                Refresh();
            }
        }

        private void TimeExpenseWebSuiteModule_TransactionChanged(object sender, TransactionChangedEventArgs e)
        {
            // onRefreshDiscardSelected is left alone. For example, after a successful load it is
            // false, so a transaction edited elsewhere triggers a reload that keeps the user's
            // ticks, either now or when the Submit tab is next selected.
            dataStale = true;
            Refresh();
        }

        private void UnsubmittedSubmissionField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only HasSubmitted affects SubmitCommandCanExecute, so other property changes are
            // ignored.
            if (e.PropertyName == nameof(Submission.HasSubmitted))
            {
                SubmitCommand.OnCanExecuteChanged();
            }
        }
    }
}
