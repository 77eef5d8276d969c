/*
 * Drives a seven-day time and expense grid. A chosen date is moved back to the user's start of
 * week, and the project cost service is asked for that week's per-task day summaries, either for
 * the current company or for every company. The reply becomes header labels and WeekRowControl
 * rows, plus per-day and weekly totals. Row edits come back through the save command, which marks
 * the cell at once, sends a save or delete call, then recomputes totals from the rows and
 * broadcasts the change. A count of outstanding saves, forced back to zero by a 30-second timer,
 * blocks week navigation and external week selection. App-level company, user, start-of-week,
 * transaction and week events trigger refetches until the main view is disposed.
 */
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    /// <summary>
    /// Bindable state and commands for the week grid. Nothing is fetched until SelectedWeek is
    /// assigned or an app event calls FillWeek, so WeekDates and WeekRowItems start empty.
    /// </summary>
    public class WeekViewModel : Observable
    {
        #region Private Fields

        /// <summary>
        /// Token of the most recent week-summary request. Each completion passes it to its own
        /// AsyncUserState.IsCurrentContext and builds rows only when that check passes, so a slow
        /// reply for an earlier week is not drawn over a newer one.
        /// </summary>
        private Guid currentGetWeekSummaryRequest = Guid.Empty;
        /// <summary>
        /// Last company id applied. Data_CompanyChanged compares against it case-insensitively and
        /// ignores events that repeat it.
        /// </summary>
        private string companyId;
        /// <summary>
        /// Watchdog for the saving count. It is restarted on every change to weekBusyCount while
        /// saves are outstanding, and on a tick it forces the count back to zero.
        /// </summary>
        private DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Holds midnight of the first day of the week once the SelectedWeek setter has run. Until
        /// then it is DateTime.MinValue.
        /// </summary>
        private DateTime selectedWeekField;
        /// <summary>
        /// Last user id applied, compared the same way as companyId by Data_UserChanged.
        /// </summary>
        private string userId;
        private bool viewAllCompaniesField;
        /// <summary>
        /// Number of save or delete calls sent but not yet completed. While it is above zero, the
        /// day and week navigation commands report they cannot run and WeekSelected events are
        /// ignored.
        /// </summary>
        private int weekBusyCount = 0;
        /// <summary>
        /// Starts empty so HasWarningMessage is false until VerifyUser has run.
        /// </summary>
        private string warningMessageField = string.Empty;
        /// <summary>
        /// Shared by the load messages (Busy/NotBusy) and the save messages
        /// (BusySaving/NotBusySaving), so whichever runs last decides the text shown.
        /// </summary>
        private string workingMessage = string.Empty;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Creates the commands and collections, subscribes to app-level events and checks the
        /// user's setup. It does not load a week.
        /// </summary>
        public WeekViewModel()
        {
            WeekDates = new Collection<DateTime>();

            // These command instances are created once. GetWeekSummaryContinue hands the same
            // OpenTransactionCommand and SaveTransactionCommand to every row it builds.
            GotoDayCommand = new DelegateCommand<DateTime>(GotoDayCommandExecute, GotoDayCommandCanExecute);
            GotoNextWeekCommand = new DelegateCommand(GotoNextWeekCommandExecute, GotoNextWeekCommandCanExecute);
            GotoPreviousWeekCommand = new DelegateCommand(GotoPreviousWeekCommandExecute, GotoPreviousWeekCommandCanExecute);
            OpenTransactionCommand = new DelegateCommand<OpenTransaction>(OpenTransactionCommandExecute, OpenTransactionCommandCanExecute);
            SaveTransactionCommand = new DelegateCommand<WeekSaveTransaction>(SaveTransactionCommandExecute, SaveTransactionCommandCanExecute);

            WeekRowItems = new ObservableCollection<Control>();

            // All six subscriptions keep this instance reachable from the app objects until
            // App_ViewDisposed removes them for the main view.
            App.Data.CompanyChanged += Data_CompanyChanged;
            App.Data.UserChanged += Data_UserChanged;
            App.Current.TimeExpenseWebSuiteModule.StartOfWeekChanged += App_TimeExpense_StartOfWeekChanged;
            App.Current.TimeExpenseWebSuiteModule.TransactionChanged += App_TimeExpense_TransactionChanged;
            App.Current.TimeExpenseWebSuiteModule.WeekSelected += App_TimeExpense_WeekSelected;
            App.Current.ViewDisposed += App_ViewDisposed;

            // The timer is created stopped. Only BusySaving and NotBusySaving start it, and only
            // while saves are outstanding.
            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Interval = new TimeSpan(0, 0, 30);
            dispatcherTimer.Tick += DispatcherTimer_Tick;

            // Sets WarningMessage before any rows exist. Row construction reads HasWarningMessage
            // to decide whether cells are editable.
            VerifyUser();
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised after a fresh blank entry row is appended because the previous blank row was
        /// committed, so the view can move focus to it.
        /// </summary>
        public event EventHandler FocusNewRow;

        #endregion

        #region Public Properties

        /// <summary>
        /// Per-day flags for the displayed week, true where the expense period for that date is not
        /// open. A new collection is built on every read, so each row receives its own snapshot.
        /// Reading it requires WeekDates to hold seven dates, which FillWeek guarantees.
        /// </summary>
        public Collection<Boolean> ExpenseClosed
        {
            get
            {
                Collection<Boolean> closed = new Collection<Boolean>();

                for (int lcv = 0; lcv < 7; lcv++)
                {
                    closed.Add(!App.Data.IsPeriodOpen(WeekDates[lcv], TransactionType.Expense));
                }

                return closed;
            }
        }

        /// <summary>
        /// Seven formatted day totals. ClearWeekTotals replaces the whole collection with seven
        /// empty strings, and the total routines then fill it through AddRange.
        /// </summary>
        public Collection<String> ExpenseDayTotals
        {
            get;
            private set;
        }

        public string ExpenseWeekTotal
        {
            get;
            private set;
        }

        public DelegateCommand<DateTime> GotoDayCommand
        {
            get;
            private set;
        }
        public DelegateCommand GotoNextWeekCommand
        {
            get;
            private set;
        }
        public DelegateCommand GotoPreviousWeekCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// A message of only whitespace counts as no warning.
        /// </summary>
        public bool HasWarningMessage
        {
            get
            {
                return !String.IsNullOrWhiteSpace(this.WarningMessage);
            }
        }

        public DelegateCommand<OpenTransaction> OpenTransactionCommand
        {
            get;
            private set;
        }

        public DelegateCommand<WeekSaveTransaction> SaveTransactionCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// The type converter lets the property be set from text, as from XAML, through the named
        /// converter.
        /// </summary>
        [TypeConverter(typeof(DateTimeTypeConverter))]
        public DateTime SelectedWeek
        {
            get
            {
                return this.selectedWeekField;
            }
            // No equality check, so assigning the current value still reloads the week.
            // App_TimeExpense_StartOfWeekChanged relies on this to re-align to a new start day.
            set
            {
                // Moves any date back to the user's configured first day and drops the time of
                // day. A date in the middle of the week selects that whole week.
                this.selectedWeekField = GetStartOfWeek(value, (int)App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.DefaultStartOfWeek);
                // Records the company and user the week is loaded for, so later change events that
                // repeat these ids are ignored.
                this.companyId = App.Data.CurrentCompany.CompanyId;
                this.userId = App.Data.CurrentUser.UserId;
                FillWeek();
                OnPropertyChanged("SelectedWeek");
            }
        }

        /// <summary>
        /// Same as ExpenseClosed but for time periods. GetWeekSummaryContinue uses Contains(false)
        /// on it to decide whether any day can still take new time.
        /// </summary>
        public Collection<Boolean> TimeClosed
        {
            get
            {
                Collection<Boolean> closed = new Collection<Boolean>();

                for (int lcv = 0; lcv < 7; lcv++)
                {
                    closed.Add(!App.Data.IsPeriodOpen(WeekDates[lcv], TransactionType.Time));
                }

                return closed;
            }
        }

        public Collection<String> TimeDayTotals
        {
            get;
            private set;
        }

        public string TimeWeekTotal
        {
            get;
            private set;
        }

        /// <summary>
        /// Switching this between on and off reloads the grid. Setting it to its current value does
        /// nothing.
        /// </summary>
        public bool ViewAllCompanies
        {
            get
            {
                return this.viewAllCompaniesField;
            }
            set
            {
                if (value != ViewAllCompanies)
                {
                    this.viewAllCompaniesField = value;
                    // FillWeek reads this flag only together with ViewAllCompaniesIsEnabled, so it
                    // has no effect for users without multi-company access.
                    FillWeek();
                    OnPropertyChanged("ViewAllCompanies");
                }
            }
        }

        /// <summary>
        /// Read live from the current user. It is refreshed in bindings by the
        /// OnPropertyChanged(null) calls on company or user change.
        /// </summary>
        public bool ViewAllCompaniesIsEnabled
        {
            get
            {
                return App.Data.CurrentUser.HasMultipleCompanyAccess;
            }
        }

        public string WarningMessage
        {
            get
            {
                return this.warningMessageField;
            }
            // Notifies HasWarningMessage too, since that value is derived from this one.
            private set
            {
                if (value != WarningMessage)
                {
                    this.warningMessageField = value;
                    OnPropertyChanged("WarningMessage");
                    OnPropertyChanged("HasWarningMessage");
                }
            }
        }

        /// <summary>
        /// The seven consecutive midnight dates starting at SelectedWeek. It is rebuilt in place by
        /// FillWeek, so binders holding this instance see the new dates.
        /// </summary>
        public Collection<DateTime> WeekDates
        {
            get;
            private set;
        }

        public string WeekLabel
        {
            get
            {
                // Shows the first and last day with abbreviated month names. For a week starting
                // on the 28th of a 31-day month, the end is that date plus 6, the 3rd of the next
                // month.
                return String.Format("{0:MMM}, {1}  to  {2:MMM}, {3}", SelectedWeek, SelectedWeek.Day, SelectedWeek.AddDays(6), SelectedWeek.AddDays(6).Day);
            }
        }

        /// <summary>
        /// Holds company header Labels and WeekRowControl rows in display order. UpdateTotals
        /// filters it to WeekRowControl.
        /// </summary>
        public ObservableCollection<Control> WeekRowItems
        {
            get;
            private set;
        }

        public string WorkingMessage
        {
            get
            {
                return this.workingMessage;
            }
            // Raises change notification even when the text is unchanged.
            private set
            {
                this.workingMessage = value;
                OnPropertyChanged("WorkingMessage");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Steps back from date to the most recent day whose DayOfWeek number (Sunday is 0) equals
        /// startOfWeek, staying on date if it already matches. The result is always 0 to 6 days
        /// earlier.
        /// </summary>
        private static DateTime GetStartOfWeek(DateTime date, Int32 startOfWeek)
        {
            Int32 dateDOW = (Int32)date.DayOfWeek;
            Int32 adjustment = 0;

            // The date's weekday number is below the start day, so the start lies in the previous
            // calendar week. With a Sunday date (0) and startOfWeek 1, the adjustment is -(7 + 0 -
            // 1) = -6.
            if (dateDOW < startOfWeek)
            {
                adjustment = (7 + dateDOW - startOfWeek) * -1;
            }
            else
            {
                // Same week. With a Wednesday date (3) and startOfWeek 1, the adjustment is -(3 -
                // 1) = -2.
                adjustment = (dateDOW - startOfWeek) * -1;
            }

            // .Date removes the time part, so WeekDates and the SingleOrDefault date matches
            // compare midnights.
            return date.AddDays(adjustment).Date;
        }

        private void App_TimeExpense_StartOfWeekChanged(object sender, EventArgs e)
        {
            // Runs the SelectedWeek setter again so the current week is re-aligned with the new
            // start day and reloaded.
            SelectedWeek = SelectedWeek;
        }

        private void App_TimeExpense_TransactionChanged(object sender, TransactionChangedEventArgs e)
        {
            // Changes raised by any WeekViewModel are skipped. The save and delete completions
            // raise this event with this as sender after updating their own cells and totals, so
            // this view does not reload itself.
            if (!(sender is WeekViewModel))
            {
                // A null date list means the change is not limited to specific dates, so the week
                // always reloads. The Count check avoids indexing WeekDates before the first
                // FillWeek.
                if (e.AffectedDates == null || (WeekDates.Count == 7 && e.AffectedDates.Any(d => d >= WeekDates[0] && d <= WeekDates[6])))
                {
                    FillWeek();
                }
            }
        }

        private void App_TimeExpense_WeekSelected(object sender, WeekSelectedEventArgs e)
        {
            // An outside week selection is ignored while saves are pending, so rows with unsaved
            // cells are not cleared by FillWeek.
            if (this.weekBusyCount == 0)
            {
                if (e.SelectedWeek.HasValue)
                {
                    SelectedWeek = e.SelectedWeek.Value;
                }
            }
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Only disposal of the main view releases this model. Other views being disposed leave
            // it subscribed.
            if (e.View == View.Main)
            {
                App.Data.CompanyChanged -= Data_CompanyChanged;
                App.Data.UserChanged -= Data_UserChanged;
                App.Current.TimeExpenseWebSuiteModule.StartOfWeekChanged -= App_TimeExpense_StartOfWeekChanged;
                App.Current.TimeExpenseWebSuiteModule.TransactionChanged -= App_TimeExpense_TransactionChanged;
                App.Current.TimeExpenseWebSuiteModule.WeekSelected -= App_TimeExpense_WeekSelected;
                App.Current.ViewDisposed -= App_ViewDisposed;
                // Drops the row controls so the grid no longer holds them.
                WeekRowItems.Clear();
            }
        }

        /// <summary>
        /// Load indicator set by GetWeekSummary and GetWeekSummaryAllCompanies after sending their
        /// request.
        /// </summary>
        private void Busy()
        {
            WorkingMessage = "Working...";
        }

        private void BusySaving()
        {
            // Counts one more outstanding save or delete. The matching decrement is NotBusySaving
            // in the completion handler.
            ++this.weekBusyCount;

            // Stopping and starting restarts the 30-second interval, so the timer measures time
            // since the latest save was sent or completed, not since the first.
            dispatcherTimer.Stop();
            if (this.weekBusyCount > 0)
            {
                dispatcherTimer.Start();
            }

            // With two pending calls the text is "(2) Saving...", with one it is "Saving...".
            if (this.weekBusyCount == 0)
            {
                WorkingMessage = String.Empty;
            }
            else if (this.weekBusyCount == 1)
            {
                WorkingMessage = "Saving...";
            }
            else
            {
                WorkingMessage = String.Format(@"({0}) Saving...", this.weekBusyCount);
            }

            // Navigation commands re-query CanExecute, which now sees a non-zero count and
            // disables them.
            GotoNextWeekCommand.OnCanExecuteChanged();
            GotoPreviousWeekCommand.OnCanExecuteChanged();
        }

        private void ClearWeekTotals()
        {
            // New instances with exactly seven empty entries, so the per-day AddRange calls have
            // seven slots even before a reply arrives.
            this.ExpenseDayTotals = new Collection<String>() { String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty };
            this.ExpenseWeekTotal = String.Empty;
            this.TimeDayTotals = new Collection<String>() { String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty };
            this.TimeWeekTotal = String.Empty;
            OnPropertyChanged("ExpenseDayTotals");
            OnPropertyChanged("ExpenseWeekTotal");
            OnPropertyChanged("TimeDayTotals");
            OnPropertyChanged("TimeWeekTotal");
        }

        private void Data_CompanyChanged(object sender, CompanyChangedEventArgs e)
        {
            // A company id equal to the stored one, ignoring case, is treated as no change.
            if (!e.NewCompanyId.Equals(this.companyId, StringComparison.OrdinalIgnoreCase))
            {
                this.companyId = e.NewCompanyId;
                // Reloads before VerifyUser updates the warning. Rows read HasWarningMessage only
                // when the service reply is handled.
                FillWeek();
                VerifyUser();
                // A null property name tells bindings that every property changed, refreshing the
                // read-only computed values such as ViewAllCompaniesIsEnabled and the closed
                // flags.
                OnPropertyChanged(null);
            }
        }

        private void Data_UserChanged(object sender, UserChangedEventArgs e)
        {
            // Same rule as Data_CompanyChanged, keyed on the user id.
            if (!e.NewUserId.Equals(this.userId, StringComparison.OrdinalIgnoreCase))
            {
                this.userId = e.NewUserId;
                FillWeek();
                VerifyUser();
                OnPropertyChanged(null);
            }
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            dispatcherTimer.Stop();
            // After 30 seconds without a save finishing, any still-pending saves are given up on.
            // Zeroing the count first makes NotBusySaving clear the message, leave the timer
            // stopped and re-enable navigation.
            this.weekBusyCount = 0;
            NotBusySaving();
        }

        /// <summary>
        /// Rebuilds everything that depends on SelectedWeek: the dates, the rows and the totals,
        /// then asks the service for data. The rows arrive later through the completion of the
        /// chosen request.
        /// </summary>
        private void FillWeek()
        {
            // Cleared and refilled in place, always to seven entries, because the closed-flag
            // getters and the TransactionChanged range check index positions 0 through 6.
            WeekDates.Clear();

            for (int lcv = 0; lcv < 7; lcv++)
            {
                WeekDates.Add(SelectedWeek.AddDays(lcv).Date);
            }

            // Old rows and totals are removed before the request goes out, so a slow or failed
            // reply leaves an empty grid rather than the previous week.
            WeekRowItems.Clear();

            ClearWeekTotals();

            // The all-companies view needs both the user's access and the toggle.
            if (ViewAllCompaniesIsEnabled && ViewAllCompanies)
            {
                GetWeekSummaryAllCompanies();
            }
            else
            {
                GetWeekSummary();
            }

            // WeekLabel is computed from SelectedWeek, so it is notified here rather than in the
            // setter.
            OnPropertyChanged("WeekLabel");
            OnPropertyChanged("WeekDates");
        }

        /// <summary>
        /// Requests summaries for the current company's week and hands successful results to
        /// GetWeekSummaryContinue. A new service client is created for each call and closed in its
        /// own completion.
        /// </summary>
        private void GetWeekSummary()
        {
            GetWeekSummaryRequest request = new GetWeekSummaryRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                StartDate = this.SelectedWeek
            };

            // Make the call
            AsyncUserState userState = new AsyncUserState();

            // Overwriting the token means only this newest request's reply will be turned into
            // rows.
            this.currentGetWeekSummaryRequest = userState.CurrentRequest;

            ProjectCostServiceClient client = new ProjectCostServiceClient();

            // The handler captures client, userState and this. It runs once, when the call
            // completes.
            client.TimeExpense_GetWeekSummaryCompleted += (s, e) => {
                client.CloseAsync(e.UserState);
                client = null;

                // Replies are handled only if the user is still logged in and CheckErrors passes.
                // A stale reply that passes both is dropped without touching the working message,
                // which the newer request's reply will clear.
                if (App.LoggedIn && ProjectCostServiceClient.CheckErrors(e))
                {
                    if (userState.IsCurrentContext(this.currentGetWeekSummaryRequest))
                    {
                        NotBusy();

                        // A service-level failure shows the response error and leaves the grid
                        // empty, as FillWeek left it.
                        if (e.Result.Success)
                        {
                            GetWeekSummaryContinue(e.Result.ProjectTaskSummaries, e.Result.RecentProjectTaskSummaries);
                        }
                        else
                        {
                            MessageWindow.ShowResponseErrorMessage(e);
                        }
                    }
                }
                else
                {
                    // Clears the load message when logged out or when CheckErrors fails, whether
                    // or not the reply is current.
                    NotBusy();
                }
            };

            client.TimeExpense_GetWeekSummaryAsync(request, userState);
            // Busy is set after the call is sent. The completion is handled later, so the message
            // is normally in place before NotBusy clears it.
            Busy();
        }

        /// <summary>
        /// Same request pattern as GetWeekSummary, using the all-companies operation and the same
        /// token field, so switching views also supersedes an outstanding request of the other
        /// kind.
        /// </summary>
        private void GetWeekSummaryAllCompanies()
        {
            GetWeekSummaryRequest request = new GetWeekSummaryRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                StartDate = this.SelectedWeek
            };

            // Make the call
            AsyncUserState userState = new AsyncUserState();

            this.currentGetWeekSummaryRequest = userState.CurrentRequest;

            ProjectCostServiceClient client = new ProjectCostServiceClient();

            client.TimeExpense_GetWeekSummaryAllCompaniesCompleted += (s, e) => {
                client.CloseAsync(e.UserState);
                client = null;

                if (App.LoggedIn && ProjectCostServiceClient.CheckErrors(e))
                {
                    if (userState.IsCurrentContext(this.currentGetWeekSummaryRequest))
                    {
                        NotBusy();

                        if (e.Result.Success)
                        {
                            // Only the company list is used. The all-companies reply carries no
                            // recent tasks, so no entry rows are added.
                            GetWeekSummaryAllCompaniesContinue(e.Result.Companies);
                        }
                        else
                        {
                            MessageWindow.ShowResponseErrorMessage(e);
                        }
                    }
                }
                else
                {
                    NotBusy();
                }
            };

            client.TimeExpense_GetWeekSummaryAllCompaniesAsync(request, userState);
            Busy();
        }

        /// <summary>
        /// Builds a read-only grid: one bold header label per company, then one row per project
        /// task, with no open or save commands and new transactions disallowed. Totals add up all
        /// companies together.
        /// </summary>
        private void GetWeekSummaryAllCompaniesContinue(IEnumerable<GetWeekSummaryAllCompaniesResponse.Company> companies)
        {
            Decimal[] expenseTotalArray = new Decimal[7];
            string[] expenseStringArray = new String[7];
            Decimal[] timeTotalArray = new Decimal[7];
            string[] timeStringArray = new String[7];

            foreach (GetWeekSummaryAllCompaniesResponse.Company thisCompany in companies)
            {
                Label header = new Label
                {
                    BorderBrush = new SolidColorBrush(Colors.Gray),
                    BorderThickness = new Thickness(0, 0, 0, 1),
                    Content = thisCompany.CompanyName,
                    FontSize = 16,
                    FontWeight = FontWeights.Bold,
                    Height = 30,
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0)
                };

                WeekRowItems.Add(header);

                // Row indices restart at 0 for each company.
                int rowIndex = 0;

                foreach (GetWeekSummaryResponse.ProjectTask thisProjectTask in thisCompany.ProjectTaskSummaries)
                {
                    WeekRowControl row = new WeekRowControl(this.SelectedWeek.Date, rowIndex++, true, true)
                    {
                        AllowNewTransaction = false,
                        NegativeTimeAllowed = false,
                        ProjectDescription = thisProjectTask.ProjectDescription,
                        ProjectId = thisProjectTask.ProjectId,
                        TaskDescription = thisProjectTask.TaskDescription,
                        TaskId = thisProjectTask.TaskId
                    };

                    Collection<WeekViewDaySummary> weekDays = new Collection<WeekViewDaySummary>();

                    for (int ctr = 0; ctr < 7; ++ctr)
                    {
                        DateTime currentDate = this.SelectedWeek.AddDays(ctr);

                        // Picks the reply's entry for this exact midnight date. SingleOrDefault
                        // returns null when the day has none and throws if the reply holds two
                        // entries for the same date.
                        var daySummary = thisProjectTask.DaySummary.SingleOrDefault(ds => ds.Date.Equals(currentDate));

                        if (daySummary == null)
                        {
                            // The nested initializers without new assign into the Expense and Time
                            // objects the Day constructor created, rather than replacing them. A
                            // missing day therefore becomes a zero placeholder so every row has
                            // seven cells.
                            daySummary = new GetWeekSummaryResponse.ProjectTask.Day
                            {
                                Date = currentDate,
                                Expense =
                                {
                                    Count = 0,
                                    RejectedTransaction = false,
                                    ExpenseAmount = Decimal.Zero,
                                    TransactionNumber = 0,
                                    TransactionOpen = false
                                },
                                Time =
                                {
                                    Count = 0,
                                    RejectedTransaction = false,
                                    Hours = Decimal.Zero,
                                    TransactionNumber = 0,
                                    TransactionOpen = false
                                }
                            };
                        }

                        // Task number 0 is passed, since the all-companies reply supplies none.
                        WeekViewDaySummary newWeekViewDaySummary = new WeekViewDaySummary(thisProjectTask.ProjectId, thisProjectTask.TaskId, 0, daySummary);
                        weekDays.Add(newWeekViewDaySummary);

                        // Track totals for this day...
                        if (daySummary.Expense.Count > 0)
                        {
                            // Amounts are counted only for days with at least one transaction. A
                            // placeholder day adds nothing.
                            expenseTotalArray[ctr] += daySummary.Expense.ExpenseAmount;
                        }

                        if (daySummary.Time.Count > 0)
                        {
                            timeTotalArray[ctr] += daySummary.Time.Hours;
                        }
                    }

                    row.DaySummaries = weekDays;
                    WeekRowItems.Add(row);
                }
            }

            // Each day's decimal total is formatted through the shared extension helpers before
            // being copied into the bound collections.
            for (int lcv = 0; lcv < 7; ++lcv)
            {
                expenseStringArray[lcv] = expenseTotalArray[lcv].ToString(2, "$", true);
                timeStringArray[lcv] = timeTotalArray[lcv].ToString(2, true);
            }

            this.ExpenseDayTotals.AddRange(expenseStringArray, true);
            this.TimeDayTotals.AddRange(timeStringArray, true);
            // The week totals are the sums of the seven day totals, so they always agree with the
            // day columns.
            this.TimeWeekTotal = timeTotalArray.Sum().ToString(2, true);
            this.ExpenseWeekTotal = expenseTotalArray.Sum().ToString(2, "$", true);

            OnPropertyChanged("ExpenseDayTotals");
            OnPropertyChanged("ExpenseWeekTotal");
            OnPropertyChanged("TimeDayTotals");
            OnPropertyChanged("TimeWeekTotal");
        }

        /// <summary>
        /// Builds the editable grid for the current company in up to three parts: rows for tasks
        /// with activity this week, rows for recent tasks with empty days, and one blank entry row.
        /// Totals come only from the first part.
        /// </summary>
        private void GetWeekSummaryContinue(IEnumerable<GetWeekSummaryResponse.ProjectTask> projectTaskSummaries,
            IEnumerable<GetWeekSummaryResponse.RecentProjectTask> recentProjectTaskSummaries)
        {
            Decimal[] expenseTotalArray = new Decimal[7];
            string[] expenseStringArray = new String[7];
            Decimal[] timeTotalArray = new Decimal[7];
            string[] timeStringArray = new String[7];

            // Read once and applied to every row built here.
            Boolean negativeTimeAllowed = App.Data.CurrentUser.NegativeTimeAllowed;

            foreach (GetWeekSummaryResponse.ProjectTask thisProject in projectTaskSummaries)
            {
                // The index is the current row count, so indices run on across the three parts.
                // The last argument turns editing off while a warning is shown.
                WeekRowControl row = new WeekRowControl(this.SelectedWeek.Date, WeekRowItems.Count, false, !HasWarningMessage)
                {
                    AllowNewTransaction = thisProject.AllowNewTransaction,
                    ExpenseClosed = ExpenseClosed,
                    NegativeTimeAllowed = negativeTimeAllowed,
                    OpenTransactionCommand = OpenTransactionCommand,
                    ProjectDescription = thisProject.ProjectDescription,
                    ProjectId = thisProject.ProjectId,
                    SaveTransactionCommand = SaveTransactionCommand,
                    TaskDescription = thisProject.TaskDescription,
                    TaskId = thisProject.TaskId,
                    TaskNumber = thisProject.TaskNumber,
                    TimeClosed = TimeClosed
                };

                Collection<WeekViewDaySummary> weekDays = new Collection<WeekViewDaySummary>();

                for (int ctr = 0; ctr < 7; ++ctr)
                {
                    DateTime currentDate = this.SelectedWeek.AddDays(ctr);

                    // Same exact-date lookup as the all-companies view: null for a day with no
                    // entry, and an exception if a date appears twice.
                    var daySummary = thisProject.DaySummary.SingleOrDefault(ds => ds.Date.Equals(currentDate));

                    // Missing days become zero placeholders, so the row has seven cells and
                    // UpdateTotals can index 0 to 6.
                    if (daySummary == null)
                    {
                        daySummary = new GetWeekSummaryResponse.ProjectTask.Day
                        {
                            Date = currentDate,
                            Expense =
                            {
                                Count = 0,
                                RejectedTransaction = false,
                                ExpenseAmount = Decimal.Zero,
                                TransactionNumber = 0,
                                TransactionOpen = false
                            },
                            Time =
                            {
                                Count = 0,
                                RejectedTransaction = false,
                                Hours = Decimal.Zero,
                                TransactionNumber = 0,
                                TransactionOpen = false
                            }
                        };
                    }

                    // The real task number is carried into each cell, so later save requests can
                    // send it.
                    WeekViewDaySummary newWeekViewDaySummary = new WeekViewDaySummary(thisProject.ProjectId, thisProject.TaskId, thisProject.TaskNumber, daySummary);
                    weekDays.Add(newWeekViewDaySummary);

                    // Track totals for this day...
                    if (daySummary.Expense.Count > 0)
                    {
                        // Only days with transactions add to the totals. Recent and blank rows
                        // below add nothing here.
                        expenseTotalArray[ctr] += daySummary.Expense.ExpenseAmount;
                    }

                    if (daySummary.Time.Count > 0)
                    {
                        timeTotalArray[ctr] += daySummary.Time.Hours;
                    }
                }

                row.DaySummaries = weekDays;
                WeekRowItems.Add(row);
            }

            // Entry rows are added only when time entry is enabled, the user has no setup warning,
            // and at least one day of the week has an open time period. For example, a week with
            // all seven time periods closed shows only existing activity.
            if (!App.Data.SystemSettings.DisableTime && !HasWarningMessage && this.TimeClosed.Contains(false))
            {
                // Recent tasks get a row with seven empty cells and always allow new transactions,
                // so the user can enter time against them directly.
                foreach (GetWeekSummaryResponse.RecentProjectTask thisProject in recentProjectTaskSummaries)
                {
                    WeekRowControl row = new WeekRowControl(this.SelectedWeek.Date, WeekRowItems.Count, false, !HasWarningMessage)
                    {
                        AllowNewTransaction = true,
                        ExpenseClosed = ExpenseClosed,
                        NegativeTimeAllowed = negativeTimeAllowed,
                        OpenTransactionCommand = OpenTransactionCommand,
                        ProjectDescription = thisProject.ProjectDescription,
                        ProjectId = thisProject.ProjectId,
                        SaveTransactionCommand = SaveTransactionCommand,
                        TaskDescription = thisProject.TaskDescription,
                        TaskId = thisProject.TaskId,
                        TaskNumber = thisProject.TaskNumber,
                        TimeClosed = TimeClosed
                    };

                    Collection<WeekViewDaySummary> weekDays = new Collection<WeekViewDaySummary>();

                    for (int ctr = 0; ctr < 7; ++ctr)
                    {
                        DateTime currentDate = this.SelectedWeek.AddDays(ctr);

                        GetWeekSummaryResponse.ProjectTask.Day daySummary = new GetWeekSummaryResponse.ProjectTask.Day
                        {
                            Date = currentDate,
                            Expense =
                            {
                                Count = 0,
                                RejectedTransaction = false,
                                ExpenseAmount = Decimal.Zero,
                                TransactionNumber = 0,
                                TransactionOpen = false
                            },
                            Time =
                            {
                                Count = 0,
                                RejectedTransaction = false,
                                Hours = Decimal.Zero,
                                TransactionNumber = 0,
                                TransactionOpen = false
                            }
                        };

                        WeekViewDaySummary newWeekViewDaySummary = new WeekViewDaySummary(thisProject.ProjectId, thisProject.TaskId, thisProject.TaskNumber, daySummary);
                        weekDays.Add(newWeekViewDaySummary);
                    }

                    row.DaySummaries = weekDays;
                    WeekRowItems.Add(row);
                }

                // The blank entry row has no project or task. Committing it raises
                // NewRowCommitted, which appends another blank row.
                WeekRowControl row2 = new WeekRowControl(this.SelectedWeek.Date, WeekRowItems.Count, false, !HasWarningMessage)
                {
                    AllowNewTransaction = true,
                    ExpenseClosed = ExpenseClosed,
                    IsNewRow = true,
                    NegativeTimeAllowed = negativeTimeAllowed,
                    OpenTransactionCommand = OpenTransactionCommand,
                    ProjectId = String.Empty,
                    SaveTransactionCommand = SaveTransactionCommand,
                    TaskId = String.Empty,
                    TaskNumber = 0,
                    TimeClosed = TimeClosed
                };

                Collection<WeekViewDaySummary> weekDays2 = new Collection<WeekViewDaySummary>();

                for (int ctr = 0; ctr < 7; ++ctr)
                {
                    DateTime currentDate = this.SelectedWeek.AddDays(ctr);

                    GetWeekSummaryResponse.ProjectTask.Day daySummary = new GetWeekSummaryResponse.ProjectTask.Day
                    {
                        Date = currentDate,
                        Expense =
                        {
                            Count = 0,
                            RejectedTransaction = false,
                            ExpenseAmount = Decimal.Zero,
                            TransactionNumber = 0,
                            TransactionOpen = false
                        },
                        Time =
                        {
                            Count = 0,
                            RejectedTransaction = false,
                            Hours = Decimal.Zero,
                            TransactionNumber = 0,
                            TransactionOpen = false
                        }
                    };

                    // Empty project and task ids with task number 0 mark these cells as not yet
                    // tied to a task.
                    WeekViewDaySummary newWeekViewDaySummary = new WeekViewDaySummary(String.Empty, String.Empty, 0, daySummary);
                    weekDays2.Add(newWeekViewDaySummary);
                }

                row2.DaySummaries = weekDays2;
                // Subscribed so committing this row appends the next blank row. The handler
                // unsubscribes the committed row.
                row2.NewRowCommitted += NewWeekRowControl_NewRowCommitted;
                WeekRowItems.Add(row2);
            }

            for (int lcv = 0; lcv < 7; ++lcv)
            {
                expenseStringArray[lcv] = expenseTotalArray[lcv].ToString(2, "$", true);
                timeStringArray[lcv] = timeTotalArray[lcv].ToString(2, true);
            }

            this.ExpenseDayTotals.AddRange(expenseStringArray, true);
            this.TimeDayTotals.AddRange(timeStringArray, true);
            this.TimeWeekTotal = timeTotalArray.Sum().ToString(2, true);
            this.ExpenseWeekTotal = expenseTotalArray.Sum().ToString(2, "$", true);

            OnPropertyChanged("ExpenseDayTotals");
            OnPropertyChanged("ExpenseWeekTotal");
            OnPropertyChanged("TimeDayTotals");
            OnPropertyChanged("TimeWeekTotal");
        }

        /// <summary>
        /// Day drill-down is blocked while saves are outstanding, like week navigation.
        /// </summary>
        private Boolean GotoDayCommandCanExecute(DateTime date)
        {
            return this.weekBusyCount == 0;
        }

        private void GotoDayCommandExecute(DateTime date)
        {
            // The check is repeated because Execute can be called without the view first
            // consulting CanExecute.
            if (GotoDayCommand.CanExecute(date))
            {
                // This instance is passed as sender so listeners can tell the week view raised the
                // selection.
                App.Current.TimeExpenseWebSuiteModule.OnDaySelected(this, date);
            }
        }

        private Boolean GotoNextWeekCommandCanExecute()
        {
            return this.weekBusyCount == 0;
        }

        private void GotoNextWeekCommandExecute()
        {
            if (GotoNextWeekCommand.CanExecute())
            {
                // Adding 7 days to a start-of-week date stays on the same weekday, and the setter
                // realigns and reloads.
                SelectedWeek = SelectedWeek.AddDays(7);
            }
        }

        private Boolean GotoPreviousWeekCommandCanExecute()
        {
            return this.weekBusyCount == 0;
        }

        private void GotoPreviousWeekCommandExecute()
        {
            if (GotoPreviousWeekCommand.CanExecute())
            {
                SelectedWeek = SelectedWeek.AddDays(-7);
            }
        }

        private void NewWeekRowControl_NewRowCommitted(object sender, EventArgs e)
        {
            WeekRowControl wrc = sender as WeekRowControl;

            if (wrc != null)
            {
                // Unsubscribing makes each blank row add at most one successor, even if it raises
                // NewRowCommitted again.
                wrc.NewRowCommitted -= NewWeekRowControl_NewRowCommitted;

                Boolean negativeTimeAllowed = App.Data.CurrentUser.NegativeTimeAllowed;

                // Built like the blank row in GetWeekSummaryContinue, except that it gets a new
                // save command instance rather than the shared one.
                WeekRowControl row2 = new WeekRowControl(this.SelectedWeek.Date, WeekRowItems.Count, false, !HasWarningMessage)
                {
                    AllowNewTransaction = true,
                    ExpenseClosed = ExpenseClosed,
                    IsNewRow = true,
                    NegativeTimeAllowed = negativeTimeAllowed,
                    ProjectId = String.Empty,
                    SaveTransactionCommand = new DelegateCommand<WeekSaveTransaction>(SaveTransactionCommandExecute, SaveTransactionCommandCanExecute),
                    TaskId = String.Empty,
                    TaskNumber = 0,
                    TimeClosed = TimeClosed
                };

                Collection<WeekViewDaySummary> weekDays2 = new Collection<WeekViewDaySummary>();

                for (int ctr = 0; ctr < 7; ++ctr)
                {
                    DateTime currentDate = this.SelectedWeek.AddDays(ctr);

                    GetWeekSummaryResponse.ProjectTask.Day daySummary = new GetWeekSummaryResponse.ProjectTask.Day
                    {
                        Date = currentDate,
                        Expense =
                        {
                            Count = 0,
                            RejectedTransaction = false,
                            ExpenseAmount = Decimal.Zero,
                            TransactionNumber = 0,
                            TransactionOpen = false
                        },
                        Time =
                        {
                            Count = 0,
                            RejectedTransaction = false,
                            Hours = Decimal.Zero,
                            TransactionNumber = 0,
                            TransactionOpen = false
                        }
                    };

                    WeekViewDaySummary newWeekViewDaySummary = new WeekViewDaySummary(String.Empty, String.Empty, 0, daySummary);
                    weekDays2.Add(newWeekViewDaySummary);
                }

                row2.DaySummaries = weekDays2;
                row2.NewRowCommitted += NewWeekRowControl_NewRowCommitted;
                WeekRowItems.Add(row2);

                // Lets the view focus the row just appended.
                if (FocusNewRow != null)
                {
                    FocusNewRow(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Clears the load message. Because the save messages share this text, it can also clear a
        /// "Saving..." message while saves are still pending.
        /// </summary>
        private void NotBusy()
        {
            WorkingMessage = String.Empty;
        }

        private void NotBusySaving()
        {
            // The count is floored at zero, so a late completion after the timer reset does not
            // make it negative.
            if (this.weekBusyCount > 0)
            {
                --this.weekBusyCount;
            }

            // The timer is restarted only while saves remain, so the final completion leaves it
            // stopped.
            dispatcherTimer.Stop();
            if (this.weekBusyCount > 0)
            {
                dispatcherTimer.Start();
            }

            if (this.weekBusyCount == 0)
            {
                WorkingMessage = String.Empty;
            }
            else if (this.weekBusyCount == 1)
            {
                WorkingMessage = "Saving...";
            }
            else
            {
                WorkingMessage = String.Format(@"({0}) Saving...", this.weekBusyCount);
            }

            GotoNextWeekCommand.OnCanExecuteChanged();
            GotoPreviousWeekCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Decides whether a cell may open a transaction editor. A null request, or a transaction
        /// type that is switched off for the system or user, is refused.
        /// </summary>
        private bool OpenTransactionCommandCanExecute(OpenTransaction openTransaction)
        {
            if (openTransaction == null)
            {
                return false;
            }

            // Expense needs both the system setting enabled and the user's expense permission.
            if (openTransaction.TransactionType == TransactionType.Expense &&
                (App.Data.SystemSettings.DisableExpense || !App.Data.CurrentUser.ExpenseAllowed))
            {
                return false;
            }

            if (openTransaction.TransactionType == TransactionType.Time &&
               App.Data.SystemSettings.DisableTime)
            {
                return false;
            }

            // Creating a new transaction requires an open period for the transaction's own type on
            // that date. Any other transaction type falls through both clauses and is refused.
            if (openTransaction.OpenType == OpenType.NewForDate || openTransaction.OpenType == OpenType.NewForProjectTaskDate)
            {
                return (openTransaction.TransactionType == TransactionType.Expense && App.Data.IsPeriodOpen(openTransaction.TransactionDate, TransactionType.Expense)) ||
                    (openTransaction.TransactionType == TransactionType.Time && App.Data.IsPeriodOpen(openTransaction.TransactionDate, TransactionType.Time));
            }

            // Opening an existing transaction is allowed even in a closed period.
            return true;
        }

        private void OpenTransactionCommandExecute(OpenTransaction openTransaction)
        {
            if (OpenTransactionCommandCanExecute(openTransaction))
            {
                // Rejected transactions go to the rejections handler when the company uses project
                // security. Otherwise they open like any other transaction of their type.
                if (openTransaction.OpenType == OpenType.OpenRejected && App.Data.CurrentCompany.ProjectSecurityEnabled)
                {
                    App.Current.TimeExpenseWebSuiteModule.OnRejectionsSelected(this, openTransaction);
                    return;
                }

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

        /// <summary>
        /// Only a null payload is refused.
        /// </summary>
        private Boolean SaveTransactionCommandCanExecute(WeekSaveTransaction weekSaveTransaction)
        {
            if (weekSaveTransaction == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A non-zero quantity saves or revises the cell's transaction, and zero deletes it. Both
        /// paths mark the cell at once, count a pending save, then settle the cell, recompute
        /// totals and broadcast the change when the call completes.
        /// </summary>
        private void SaveTransactionCommandExecute(WeekSaveTransaction saveTransaction)
        {
            if (SaveTransactionCommandCanExecute(saveTransaction))
            {
                if (saveTransaction != null)
                {
                    // New or revised detail.
                    if (saveTransaction.CostQuantity != decimal.Zero)
                    {
                        // Immediately reflect our change on the screen.
                        saveTransaction.WeekViewDaySummary.Saving(saveTransaction.CostQuantity);

                        // ReasonCode may be null, and then empty strings are sent for its id and
                        // note. UseDefaultValues is set on every save request.
                        SaveTransactionRequest request = new SaveTransactionRequest
                        {
                            Context = App.Data.GetEncryptedSessionContext(),
                            Transaction = new DataContracts.TimeExpense.Transaction
                            {
                                CostQuantity = saveTransaction.CostQuantity,
                                ReasonCodeId = saveTransaction.ReasonCode?.ReasonCodeId ?? string.Empty,
                                ReasonNote = saveTransaction.ReasonCode?.ReasonNote ?? string.Empty,
                                SubmittedDateTime = DateTime.Now.ToUnspecifiedKind(),
                                TaskNumber = saveTransaction.WeekViewDaySummary.TaskNumber,
                                TransactionDate = saveTransaction.WeekViewDaySummary.Date,
                                TransactionNumber = saveTransaction.WeekViewDaySummary.TimeTransactionNumber,
                                TransactionType = saveTransaction.TransactionType,
                            },
                            UseDefaultValues = true
                        };

                        // Make the call
                        AsyncUserState userState = new AsyncUserState();

                        // One client per call, closed in its completion like the week-summary
                        // clients.
                        ProjectCostServiceClient client = new ProjectCostServiceClient();

                        client.TimeExpense_SaveTransactionCompleted += (s, e) => {
                            client.CloseAsync(e.UserState);
                            client = null;
                            // The pending count drops before any checks, so a failed or logged-out
                            // completion still re-enables navigation.
                            NotBusySaving();

                            // The cell is settled only when logged in, the state's context is
                            // current and CheckErrors passes. On a service-level failure the cell
                            // is marked unsaved with transaction number 0 and the error is shown.
                            if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                            {
                                if (e.Result.Success)
                                {
                                    saveTransaction.WeekViewDaySummary.Saved(true, e.Result.TransactionNumber);
                                }
                                else
                                {
                                    saveTransaction.WeekViewDaySummary.Saved(false, 0);
                                    MessageWindow.ShowResponseErrorMessage(e);
                                }
                            }

                            // Totals are recomputed from the rows even when the cell was not
                            // settled, so they match whatever the cells now hold.
                            UpdateTotals();
                            // Sent with this as sender, so other views refresh this date while
                            // this model's own handler skips it.
                            App.Current.TimeExpenseWebSuiteModule.OnTransactionChanged(this, saveTransaction.WeekViewDaySummary.Date);
                        };

                        client.TimeExpense_SaveTransactionAsync(request, userState);
                        // The count rises after sending. The completion is handled later, so its
                        // decrement comes after this increment.
                        BusySaving();
                    }
                    else // delete...
                    {
                        // Immediately reflect our change on the screen.
                        saveTransaction.WeekViewDaySummary.Deleting();

                        // Deletion is keyed only by the cell's transaction number, with the same
                        // null-to-empty rule for the reason code.
                        DeleteTransactionRequest request = new DeleteTransactionRequest
                        {
                            Context = App.Data.GetEncryptedSessionContext(),
                            ReasonCodeId = saveTransaction.ReasonCode?.ReasonCodeId ?? string.Empty,
                            ReasonNote = saveTransaction.ReasonCode?.ReasonNote ?? string.Empty,
                            TransactionNumber = saveTransaction.WeekViewDaySummary.TimeTransactionNumber
                        };

                        AsyncUserState userState = new AsyncUserState();
                        ProjectCostServiceClient client = new ProjectCostServiceClient();

                        client.TimeExpense_DeleteTransactionCompleted += (s, e) => {
                            client.CloseAsync(e.UserState);
                            client = null;
                            // Same order as the save path: decrement first, settle the cell only
                            // on a current and error-free reply, then always recompute totals and
                            // notify.
                            NotBusySaving();

                            if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                            {
                                if (e.Result.Success)
                                {
                                    saveTransaction.WeekViewDaySummary.Deleted(true);
                                }
                                else
                                {
                                    saveTransaction.WeekViewDaySummary.Deleted(false);
                                    MessageWindow.ShowResponseErrorMessage(e);
                                }
                            }

                            UpdateTotals();
                            App.Current.TimeExpenseWebSuiteModule.OnTransactionChanged(this, saveTransaction.WeekViewDaySummary.Date);
                        };

                        client.TimeExpense_DeleteTransactionAsync(request, userState);
                        BusySaving();
                    }
                }
                else
                {
                    MessageWindow.Show("missing weekSaveTransaction", "Error", Images.Alert);
                }
            }
        }

        /// <summary>
        /// Recomputes totals from the cells on screen instead of the service, so pending and
        /// confirmed edits are reflected. The loop skips items that are not WeekRowControl, such
        /// as the header labels of the all-companies view.
        /// </summary>
        private void UpdateTotals()
        {
            // Unlike the reply handlers, this sums each cell's current amount and hours with no
            // transaction-count test. Recent and blank rows therefore count once they hold values.
            Decimal[] expenseTotalArray = new Decimal[7];
            Decimal[] timeTotalArray = new Decimal[7];
            string[] expenseStringArray = new String[7];
            string[] timeStringArray = new String[7];

            foreach (WeekRowControl row in WeekRowItems.OfType<WeekRowControl>())
            {
                if (row.DaySummaries != null)
                {
                    // Every row built in this class has exactly seven day summaries, so indices 0
                    // to 6 are in range.
                    for (int ctr = 0; ctr < 7; ++ctr)
                    {
                        if (row.DaySummaries[ctr] != null)
                        {
                            expenseTotalArray[ctr] += row.DaySummaries[ctr].ExpenseAmount;

                            timeTotalArray[ctr] += row.DaySummaries[ctr].TimeHours;
                        }
                    }
                }
            }

            for (int lcv = 0; lcv < 7; ++lcv)
            {
                expenseStringArray[lcv] = expenseTotalArray[lcv].ToString(2, "$", true);
                timeStringArray[lcv] = timeTotalArray[lcv].ToString(2, true);
            }

            this.ExpenseDayTotals.AddRange(expenseStringArray, true);
            this.TimeDayTotals.AddRange(timeStringArray, true);
            this.TimeWeekTotal = timeTotalArray.Sum().ToString(2, true);
            this.ExpenseWeekTotal = expenseTotalArray.Sum().ToString(2, "$", true);

            OnPropertyChanged("ExpenseDayTotals");
            OnPropertyChanged("ExpenseWeekTotal");
            OnPropertyChanged("TimeDayTotals");
            OnPropertyChanged("TimeWeekTotal");
        }

        /// <summary>
        /// Sets a warning when the current user has no default time pay code. An empty or
        /// whitespace-only code counts as missing.
        /// </summary>
        private void VerifyUser()
        {
            if (String.IsNullOrWhiteSpace(App.Data.CurrentUser.DefaultTimePayCode))
            {
                // While this text is set, rows are built non-editable and no recent or blank entry
                // rows are added.
                this.WarningMessage = "A default Pay Code ID has not been setup for this user. Transactions cannot be created or edited here.";
            }
            else
            {
                this.WarningMessage = String.Empty;
            }
        }

        #endregion
    }
}
