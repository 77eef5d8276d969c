/*
 * Builds the month calendar as a grid of six rows of seven day cells, starting at the week that
 * holds the selected month's 1st, with one week-total cell per row. Changing the month, running
 * Refresh, a transaction change that touches the shown range, or a start-of-week change each call
 * GetMonthSummary, which asks the service for totals from StartDate to EndDate. Its reply goes to
 * SetDaySummaries only when userState.IsCurrentContext accepts currentRequest, the ID of the
 * newest request. The constructor subscribes to module and app events, and these are removed when
 * the Main view is disposed.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using DataContracts.TimeExpense;
    using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;

    /// <summary>
    /// The Month screen: a calendar of the selected month, six weeks of seven days from the week holding
    /// the 1st (the company's first day of week), each with its time and expense totals
    /// (TimeExpense_GetMonthSummary) and whether its periods are closed, plus a total per week. Clicking a day
    /// opens it on the Day screen.
    /// </summary>
    public class MonthViewModel : Observable
    {
        private DateTime selectedMonthField;
        private bool isBusyField;
        /// <summary>
        /// Each send overwrites this with its own request ID, and each reply is checked against
        /// whatever value it holds then.
        /// </summary>
        private Guid currentRequest = Guid.Empty;

        public MonthViewModel()
        {
            Days = new ObservableCollection<MonthDay>();
            WeekTotals = new ObservableCollection<MonthDay>();
            // Both commands assign through the SelectedMonth setter, so moving a month also
            // reloads the grid.
            PreviousMonthCommand = new DelegateCommand(() => SelectedMonth = SelectedMonth.AddMonths(-1));
            NextMonthCommand = new DelegateCommand(() => SelectedMonth = SelectedMonth.AddMonths(1));
            RefreshCommand = new DelegateCommand(GetMonthSummary);
            DayClickCommand = new DelegateCommand<DateTime>(date => App.Current.TimeExpenseWebSuiteModule.OnDaySelected(this, date));

            // These subscriptions keep this instance reachable from the module and app until
            // App_ViewDisposed removes them.
            App.Current.TimeExpenseWebSuiteModule.TransactionChanged += App_TimeExpense_TransactionChanged;
            App.Current.TimeExpenseWebSuiteModule.StartOfWeekChanged += App_TimeExpense_StartOfWeekChanged;
            App.Current.ViewDisposed += App_ViewDisposed;
        }

        /// <summary>A calendar cell: a day, or (IsWeekTotalCell) a week's total.</summary>
        public class MonthDay
        {
            public DateTime Date { get; set; }

            public decimal Time { get; set; }

            public int TimeCount { get; set; }

            public bool TimeClosed { get; set; }

            public decimal Expense { get; set; }

            public int ExpenseCount { get; set; }

            public bool ExpenseClosed { get; set; }

            public bool IsWeekTotalCell { get; set; }
        }

        public DelegateCommand<DateTime> DayClickCommand { get; private set; }

        public ObservableCollection<MonthDay> Days { get; private set; }

        public ObservableCollection<MonthDay> WeekTotals { get; private set; }

        public DelegateCommand NextMonthCommand { get; private set; }

        public DelegateCommand PreviousMonthCommand { get; private set; }

        public DelegateCommand RefreshCommand { get; private set; }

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

        /// <summary>The month shown (its first day); setting it loads the month.</summary>
        public DateTime SelectedMonth
        {
            get { return selectedMonthField; }
            set
            {
                // Any date is reduced to the 1st of its month with no time part, so setting
                // another day in the shown month changes nothing and sends no request.
                var month = new DateTime(value.Year, value.Month, 1);
                if (month != selectedMonthField)
                {
                    selectedMonthField = month;
                    OnPropertyChanged("SelectedMonth");
                    // The field is updated before the reload because StartDate and EndDate are
                    // derived from it.
                    GetMonthSummary();
                }
            }
        }

        /// <summary>The first day the calendar shows: the start of the week holding the 1st.</summary>
        public DateTime StartDate
        {
            get
            {
                // Falls back to Sunday when the login user or any of the defaults along the chain
                // is null.
                var startOfWeek = (int)(App.Data.LoginUser?.UserDefaults?.TimeExpenseDefaults?.DefaultStartOfWeek ?? DataContracts.StartOfWeek.Sunday);
                // Adding 7 keeps the left operand non-negative before %, because C# keeps the sign
                // of the dividend. For example, with startOfWeek 1 and a 1st whose DayOfWeek is 0,
                // (0 - 1 + 7) % 7 = 6, so the grid starts six days earlier.
                var offset = ((int)SelectedMonth.DayOfWeek - startOfWeek + 7) % 7;
                return SelectedMonth.AddDays(-offset);
            }
        }

        public DateTime EndDate
        {
            // StartDate plus 41 days is the 42nd cell, so the range sent to the service covers all
            // six rows inclusive.
            get { return StartDate.AddDays(41); }
        }

        /// <summary>Lays out the calendar from the served day totals.</summary>
        public void SetDaySummaries(System.Collections.Generic.IEnumerable<GetMonthSummaryResponse.DaySummary> daySummaries)
        {
            // Keys use the date part only. Two summaries on the same date make ToDictionary throw,
            // and a null sequence throws as well.
            var byDate = daySummaries.ToDictionary(d => d.Date.Date);
            Days.Clear();
            WeekTotals.Clear();
            for (var week = 0; week < 6; week++)
            {
                // A total cell carries the date of the first day in its row.
                var total = new MonthDay { Date = StartDate.AddDays(week * 7), IsWeekTotalCell = true };
                for (var day = 0; day < 7; day++)
                {
                    var date = StartDate.AddDays(week * 7 + day);
                    GetMonthSummaryResponse.DaySummary summary;
                    // Dates the service did not return leave summary null, and the cell then shows
                    // zero amounts and counts.
                    byDate.TryGetValue(date, out summary);
                    var cell = new MonthDay
                    {
                        Date = date,
                        Time = summary?.TimeAmount ?? 0m,
                        TimeCount = summary?.TimeCount ?? 0,
                        Expense = summary?.ExpenseAmount ?? 0m,
                        ExpenseCount = summary?.ExpenseCount ?? 0,
                        TimeClosed = !App.Data.IsPeriodOpen(date, TransactionType.Time),
                        ExpenseClosed = !App.Data.IsPeriodOpen(date, TransactionType.Expense)
                    };
                    Days.Add(cell);
                    // Week totals add up amounts and counts only. The closed flags are not carried
                    // into the total cell.
                    total.Time += cell.Time;
                    total.TimeCount += cell.TimeCount;
                    total.Expense += cell.Expense;
                    total.ExpenseCount += cell.ExpenseCount;
                }
                WeekTotals.Add(total);
            }
        }

        private void GetMonthSummary()
        {
            var request = new GetMonthSummaryRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                StartDate = StartDate,
                EndDate = EndDate
            };
            var userState = new AsyncUserState();
            // This is recorded before the call is sent, so a reply to any earlier request no
            // longer matches.
            currentRequest = userState.CurrentRequest;
            var client = new ProjectCostServiceClient();
            client.TimeExpense_GetMonthSummaryCompleted += (s, e) =>
            {
                // The client is closed for every reply, including replies that are then ignored.
                client.CloseAsync(e.UserState);
                client = null;
                // IsBusy is cleared and the grid is replaced only when the user is logged in, the
                // request is still the current one and CheckErrors passes.
                if (App.LoggedIn && userState.IsCurrentContext(currentRequest) && ProjectCostServiceClient.CheckErrors(e))
                {
                    IsBusy = false;
                    if (e.Result.Success)
                    {
                        SetDaySummaries(e.Result.DaySummaries);
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.TimeExpense_GetMonthSummaryAsync(request, userState);
            IsBusy = true;
        }

        private void App_TimeExpense_TransactionChanged(object sender, TransactionChangedEventArgs e)
        {
            // A null AffectedDates list always triggers a reload. Otherwise the grid reloads only
            // if some affected date falls within StartDate to EndDate inclusive.
            if (e.AffectedDates == null || e.AffectedDates.Any(d => d.Date >= StartDate && d.Date <= EndDate))
            {
                GetMonthSummary();
            }
        }

        private void App_TimeExpense_StartOfWeekChanged(object sender, EventArgs e)
        {
            GetMonthSummary();
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Disposal of any view other than Main leaves the subscriptions in place.
            if (e.View == View.Main)
            {
                App.Current.TimeExpenseWebSuiteModule.TransactionChanged -= App_TimeExpense_TransactionChanged;
                App.Current.TimeExpenseWebSuiteModule.StartOfWeekChanged -= App_TimeExpense_StartOfWeekChanged;
                App.Current.ViewDisposed -= App_ViewDisposed;
            }
        }
    }
}
