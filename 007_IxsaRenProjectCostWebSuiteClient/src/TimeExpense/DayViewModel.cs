/*
 * Loads one day's time and expense rows and the recently used tasks from the service, totals them,
 * and sends a chosen row to the Expense, Time or rejections screen. Setting SelectedDay reloads
 * the day, whether the change comes from the previous/next commands, a binding or the module's
 * DaySelected event. A TransactionChanged event reloads only when it touches the shown day or
 * names no dates. Each load stores a fresh request id in currentRequest, and the reply is applied
 * only if it passes IsCurrentContext against that id. The handlers attached in the constructor
 * stay on app-wide events until the Main view is disposed.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using DataContracts.TimeExpense;
    using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;

    /// <summary>
    /// The Day screen: the selected day's time and expense transactions (TimeExpense_GetDaySummary), the
    /// tasks recently used (to start a new entry from), and the day's totals. A row opens its transaction on
    /// the Time or Expense screen, which returns to this day.
    /// </summary>
    public class DayViewModel : Observable
    {
        private DateTime selectedDayField;
        private bool isBusyField;
        /// <summary>
        /// Id of the newest summary request. Each GetDaySummary call overwrites it, and the
        /// completion handler passes it to IsCurrentContext.
        /// </summary>
        private Guid currentRequest = Guid.Empty;

        public DayViewModel()
        {
            Transactions = new ObservableCollection<GetDaySummaryResponse.DaySummaryTransaction>();
            RecentTransactions = new ObservableCollection<GetDaySummaryResponse.RecentDaySummaryTransaction>();
            // The day commands only assign SelectedDay, and the setter does the reload.
            PreviousDayCommand = new DelegateCommand(() => SelectedDay = SelectedDay.AddDays(-1));
            NextDayCommand = new DelegateCommand(() => SelectedDay = SelectedDay.AddDays(1));
            RefreshCommand = new DelegateCommand(GetDaySummary);
            OpenTransactionCommand = new DelegateCommand<OpenTransaction>(OpenTransactionCommandExecute, OpenTransactionCommandCanExecute);

            // These are app-wide events and hold this instance. App_ViewDisposed detaches all
            // four.
            App.Current.TimeExpenseWebSuiteModule.DaySelected += App_TimeExpense_DaySelected;
            App.Current.TimeExpenseWebSuiteModule.TransactionChanged += App_TimeExpense_TransactionChanged;
            App.Data.DisplayByChanged += Data_DisplayByChanged;
            App.Current.ViewDisposed += App_ViewDisposed;
        }

        public DelegateCommand NextDayCommand { get; private set; }

        public DelegateCommand<OpenTransaction> OpenTransactionCommand { get; private set; }

        public DelegateCommand PreviousDayCommand { get; private set; }

        public DelegateCommand RefreshCommand { get; private set; }

        public ObservableCollection<GetDaySummaryResponse.RecentDaySummaryTransaction> RecentTransactions { get; private set; }

        public ObservableCollection<GetDaySummaryResponse.DaySummaryTransaction> Transactions { get; private set; }

        public DisplayBy DisplayBy
        {
            get { return App.Data.DisplayBy; }
        }

        public bool ExpensePeriodIsClosed
        {
            get { return !App.Data.IsPeriodOpen(SelectedDay, TransactionType.Expense); }
        }

        public decimal ExpenseTotal
        {
            // Computed on every read from the loaded rows. Nothing is stored, so GetDaySummary
            // must raise ExpenseTotal after refilling. Example: expense rows of 12.50 and 7.50
            // give 20.00, and time rows are ignored.
            get { return Transactions.Where(t => t.TransactionType == TransactionType.Expense).Sum(t => t.ExpenseAmount); }
        }

        public bool IsBusy
        {
            get { return isBusyField; }
            private set
            {
                if (value != isBusyField)
                {
                    isBusyField = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        /// <summary>The day shown; setting it loads the day.</summary>
        public DateTime SelectedDay
        {
            get { return selectedDayField; }
            set
            {
                // Only the date part is compared and stored, so setting 09:30 on the shown day
                // does not reload. The period flags are raised too because both are computed from
                // SelectedDay.
                if (value.Date != selectedDayField)
                {
                    selectedDayField = value.Date;
                    OnPropertyChanged("SelectedDay");
                    OnPropertyChanged("TimePeriodIsClosed");
                    OnPropertyChanged("ExpensePeriodIsClosed");
                    GetDaySummary();
                }
            }
        }

        public bool TimePeriodIsClosed
        {
            get { return !App.Data.IsPeriodOpen(SelectedDay, TransactionType.Time); }
        }

        public decimal TimeTotal
        {
            get { return Transactions.Where(t => t.TransactionType == TransactionType.Time).Sum(t => t.Hours); }
        }

        private void GetDaySummary()
        {
            var request = new GetDaySummaryRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                Date = SelectedDay
            };
            var userState = new AsyncUserState();
            // The id is recorded before the call is sent so the reply can be matched against it.
            currentRequest = userState.CurrentRequest;
            var client = new ProjectCostServiceClient();
            client.TimeExpense_GetDaySummaryCompleted += (s, e) =>
            {
                // The client is closed on every reply, including replies that are then discarded.
                client.CloseAsync(e.UserState);
                client = null;
                // The reply is applied only while logged in, for the current request, and with no
                // transport errors.
                if (App.LoggedIn && userState.IsCurrentContext(currentRequest) && ProjectCostServiceClient.CheckErrors(e))
                {
                    IsBusy = false;
                    if (e.Result.Success)
                    {
                        // Both lists are rebuilt from scratch. Rows are sorted by project id and
                        // then task id.
                        Transactions.Clear();
                        foreach (var transaction in e.Result.Transactions.OrderBy(t => t.ProjectId).ThenBy(t => t.TaskId))
                        {
                            Transactions.Add(transaction);
                        }
                        RecentTransactions.Clear();
                        foreach (var recent in e.Result.RecentTransactions)
                        {
                            RecentTransactions.Add(recent);
                        }
                        // The totals are derived from Transactions, so they are raised only after
                        // the list is complete.
                        OnPropertyChanged("TimeTotal");
                        OnPropertyChanged("ExpenseTotal");
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.TimeExpense_GetDaySummaryAsync(request, userState);
            IsBusy = true;
        }

        /// <summary>The same rules as the Week screen: the module must allow the type, and a new entry needs an open period.</summary>
        private bool OpenTransactionCommandCanExecute(OpenTransaction openTransaction)
        {
            if (openTransaction == null)
            {
                return false;
            }
            if (openTransaction.TransactionType == TransactionType.Expense && (App.Data.SystemSettings.DisableExpense || !App.Data.CurrentUser.ExpenseAllowed))
            {
                return false;
            }
            if (openTransaction.TransactionType == TransactionType.Time && App.Data.SystemSettings.DisableTime)
            {
                return false;
            }
            // A new entry needs the period of its target date to be open. Opening an existing
            // entry is allowed in a closed period.
            if (openTransaction.OpenType == OpenType.NewForDate || openTransaction.OpenType == OpenType.NewForProjectTaskDate)
            {
                return App.Data.IsPeriodOpen(openTransaction.TransactionDate, openTransaction.TransactionType);
            }
            return true;
        }

        private void OpenTransactionCommandExecute(OpenTransaction openTransaction)
        {
            // Repeats the CanExecute rules so an execute call that skips CanExecute still cannot
            // open a disallowed entry.
            if (!OpenTransactionCommandCanExecute(openTransaction))
            {
                return;
            }
            // A rejected entry goes to the rejections screen only when the company has project
            // security enabled. Otherwise it goes by type like any other entry.
            if (openTransaction.OpenType == OpenType.OpenRejected && App.Data.CurrentCompany.ProjectSecurityEnabled)
            {
                App.Current.TimeExpenseWebSuiteModule.OnRejectionsSelected(this, openTransaction);
            }
            else if (openTransaction.TransactionType == TransactionType.Expense)
            {
                App.Current.TimeExpenseWebSuiteModule.OnExpenseSelected(this, openTransaction);
            }
            else
            {
                App.Current.TimeExpenseWebSuiteModule.OnTimeSelected(this, openTransaction);
            }
        }

        private void App_TimeExpense_DaySelected(object sender, DaySelectedEventArgs e)
        {
            if (e.SelectedDay.HasValue)
            {
                SelectedDay = e.SelectedDay.Value;
            }
        }

        private void App_TimeExpense_TransactionChanged(object sender, TransactionChangedEventArgs e)
        {
            // Null AffectedDates means the scope is unknown, so the day reloads. Otherwise it
            // reloads only if one of the dates falls on SelectedDay.
            if (e.AffectedDates == null || e.AffectedDates.Any(d => d.Date == SelectedDay))
            {
                GetDaySummary();
            }
        }

        private void Data_DisplayByChanged(object sender, DisplayByChangedEventArgs e)
        {
            OnPropertyChanged("DisplayBy");
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Only disposal of the Main view detaches the handlers.
            if (e.View == View.Main)
            {
                App.Current.TimeExpenseWebSuiteModule.DaySelected -= App_TimeExpense_DaySelected;
                App.Current.TimeExpenseWebSuiteModule.TransactionChanged -= App_TimeExpense_TransactionChanged;
                App.Data.DisplayByChanged -= Data_DisplayByChanged;
                App.Current.ViewDisposed -= App_ViewDisposed;
            }
        }
    }
}
