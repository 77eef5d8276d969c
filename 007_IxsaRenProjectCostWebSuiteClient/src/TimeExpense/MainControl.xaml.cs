/*
 * Hosts the time and expense tab control and keeps its selected tab in step with navigation events
 * from the time/expense module and with a MainViewModel. Outside design mode, the constructor
 * attaches handlers to app data events, module selection events and the tab control's
 * SelectionChanged. Startup runs when App.Data raises Initialized: it creates and binds the view
 * model, pushes the current tab to it, then listens for its Disable* changes. Every selection
 * change is mirrored into the view model's SelectedTab. Disable flags and company or user changes
 * move the selection away from tabs that no longer apply, mostly to Month. When the Main view is
 * disposed, every handler is detached and the view model is released.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class MainControl : UserControl
    {
        /// <summary>
        /// Null until Startup runs and again after the Main view is disposed, so the code that can
        /// run before Startup checks it for null first.
        /// </summary>
        private MainViewModel mainViewModel;

        public MainControl()
        {
            InitializeComponent();
            // In design mode no handler is attached, so neither App.Data nor the module is touched
            // and no view model is ever created.
            if (!App.IsInDesignMode)
            {
                // The view model is built only when Initialized fires; the constructor itself does
                // not call Startup.
                App.Data.Initialized += Data_Initialized;
                App.Current.ViewDisposed += App_ViewDisposed;
                App.Data.CompanyChanged += Data_CompanyChanged;
                App.Data.UserChanged += Data_UserChanged;
                // Each module selection handler below only changes the selected tab; the
                // SelectionChanged handler then passes the new tab on to the view model.
                App.Current.TimeExpenseWebSuiteModule.DaySelected += App_TimeExpense_DaySelected;
                App.Current.TimeExpenseWebSuiteModule.RejectionsSelected += App_TimeExpense_RejectionsSelected;
                App.Current.TimeExpenseWebSuiteModule.ExpenseSelected += App_TimeExpense_ExpenseSelected;
                App.Current.TimeExpenseWebSuiteModule.MonthSelected += App_TimeExpense_MonthSelected;
                App.Current.TimeExpenseWebSuiteModule.ReportsSelected += App_TimeExpense_ReportsSelected;
                App.Current.TimeExpenseWebSuiteModule.StatementsSelected += App_TimeExpense_StatementsSelected;
                App.Current.TimeExpenseWebSuiteModule.SubmitSelected += App_TimeExpense_SubmitSelected;
                App.Current.TimeExpenseWebSuiteModule.TimeSelected += App_TimeExpense_TimeSelected;
                App.Current.TimeExpenseWebSuiteModule.WeekSelected += App_TimeExpense_WeekSelected;
                timeExpenseTabControl.SelectionChanged += TimeExpenseTabControl_SelectionChanged;
            }
        }

        /// <summary>
        /// PropertyChanged is attached last, so change notifications raised while the view model is
        /// being set up and given its first tab do not reach MainViewModel_PropertyChanged.
        /// </summary>
        public void Startup()
        {
            mainViewModel = new MainViewModel();
            layoutRoot.DataContext = mainViewModel;
            // SelectionChanged events that came before the view model existed were ignored, so the
            // tab already showing is pushed here explicitly.
            NotifyViewModelTabChanged(timeExpenseTabControl.SelectedItem as TabItem);
            mainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
        }

        private void App_TimeExpense_DaySelected(object sender, DaySelectedEventArgs e)
        {
            timeExpenseTabControl.SelectedItem = DayTabItem;
        }

        private void App_TimeExpense_ExpenseSelected(object sender, OpenTransactionEventArgs e)
        {
            // For a new transaction for a project, task and date, or for an existing one, the
            // expense tab's CancelLoadFocus is called before the tab is shown. When
            // OpenTransaction is null, both null-conditional comparisons are false and the tab is
            // simply selected.
            if (e.OpenTransaction?.OpenType == OpenType.NewForProjectTaskDate || e.OpenTransaction?.OpenType == OpenType.OpenExisting)
            {
                ((ExpenseTabItemControl)ExpenseTabItem.Content).CancelLoadFocus();
            }
            timeExpenseTabControl.SelectedItem = ExpenseTabItem;
        }

        private void App_TimeExpense_MonthSelected(object sender, EventArgs e)
        {
            timeExpenseTabControl.SelectedItem = MonthTabItem;
        }

        private void App_TimeExpense_RejectionsSelected(object sender, OpenTransactionEventArgs e)
        {
            timeExpenseTabControl.SelectedItem = RejectionsTabItem;
        }

        private void App_TimeExpense_ReportsSelected(object sender, EventArgs e)
        {
            timeExpenseTabControl.SelectedItem = ReportsTabItem;
        }

        private void App_TimeExpense_StatementsSelected(object sender, EventArgs e)
        {
            timeExpenseTabControl.SelectedItem = StatementsTabItem;
        }

        private void App_TimeExpense_SubmitSelected(object sender, EventArgs e)
        {
            timeExpenseTabControl.SelectedItem = SubmitTabItem;
        }

        private void App_TimeExpense_TimeSelected(object sender, OpenTransactionEventArgs e)
        {
            // Same rule as the expense handler: CancelLoadFocus on the time tab only for the two
            // open types, then the tab is selected.
            if (e.OpenTransaction?.OpenType == OpenType.NewForProjectTaskDate || e.OpenTransaction?.OpenType == OpenType.OpenExisting)
            {
                ((TimeTabItemControl)TimeTabItem.Content).CancelLoadFocus();
            }
            timeExpenseTabControl.SelectedItem = TimeTabItem;
        }

        private void App_TimeExpense_WeekSelected(object sender, WeekSelectedEventArgs e)
        {
            timeExpenseTabControl.SelectedItem = WeekTabItem;
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Disposal of any view other than Main is ignored.
            if (e.View == View.Main)
            {
                // ViewDisposed is passed on to the view model only if Startup created one.
                if (mainViewModel != null)
                {
                    mainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                    mainViewModel.ViewDisposed();
                }
                mainViewModel = null;
                // Removes every handler the constructor attached, ViewDisposed included, so no app
                // or module event reaches this control after teardown.
                App.Data.Initialized -= Data_Initialized;
                App.Current.TimeExpenseWebSuiteModule.DaySelected -= App_TimeExpense_DaySelected;
                App.Current.TimeExpenseWebSuiteModule.RejectionsSelected -= App_TimeExpense_RejectionsSelected;
                App.Current.TimeExpenseWebSuiteModule.ExpenseSelected -= App_TimeExpense_ExpenseSelected;
                App.Current.TimeExpenseWebSuiteModule.MonthSelected -= App_TimeExpense_MonthSelected;
                App.Current.TimeExpenseWebSuiteModule.ReportsSelected -= App_TimeExpense_ReportsSelected;
                App.Current.TimeExpenseWebSuiteModule.StatementsSelected -= App_TimeExpense_StatementsSelected;
                App.Current.TimeExpenseWebSuiteModule.SubmitSelected -= App_TimeExpense_SubmitSelected;
                App.Current.TimeExpenseWebSuiteModule.TimeSelected -= App_TimeExpense_TimeSelected;
                App.Current.TimeExpenseWebSuiteModule.WeekSelected -= App_TimeExpense_WeekSelected;
                App.Current.ViewDisposed -= App_ViewDisposed;
                App.Data.CompanyChanged -= Data_CompanyChanged;
                App.Data.UserChanged -= Data_UserChanged;
                timeExpenseTabControl.SelectionChanged -= TimeExpenseTabControl_SelectionChanged;
            }
        }

        /// <summary>
        /// Acts only when the Rejections tab is showing and the current company has project
        /// security disabled. The user's default view is then opened through the module's
        /// On…Selected calls, not by setting the tab directly. A default of Rejections, like any
        /// value not listed, goes to Month.
        /// </summary>
        private void Data_CompanyChanged(object sender, CompanyChangedEventArgs e)
        {
            if (timeExpenseTabControl.SelectedItem == RejectionsTabItem)
            {
                if (!App.Data.CurrentCompany.ProjectSecurityEnabled)
                {
                    switch (App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.DefaultView)
                    {
                        case DefaultView.Month:
                        case DefaultView.Rejections:
                            App.Current.TimeExpenseWebSuiteModule.OnMonthSelected(this);
                            break;
                        case DefaultView.Week:
                            // A null argument is passed for the Week, Day, Time and Expense
                            // defaults.
                            App.Current.TimeExpenseWebSuiteModule.OnWeekSelected(this, null);
                            break;
                        case DefaultView.Day:
                            App.Current.TimeExpenseWebSuiteModule.OnDaySelected(this, null);
                            break;
                        case DefaultView.Time:
                            App.Current.TimeExpenseWebSuiteModule.OnTimeSelected(this, null);
                            break;
                        case DefaultView.Expense:
                            App.Current.TimeExpenseWebSuiteModule.OnExpenseSelected(this, null);
                            break;
                        case DefaultView.Submit:
                            App.Current.TimeExpenseWebSuiteModule.OnSubmitSelected(this);
                            break;
                        case DefaultView.Statements:
                            App.Current.TimeExpenseWebSuiteModule.OnStatementsSelected(this);
                            break;
                        case DefaultView.Reports:
                            App.Current.TimeExpenseWebSuiteModule.OnReportsSelected(this);
                            break;
                        default:
                            App.Current.TimeExpenseWebSuiteModule.OnMonthSelected(this);
                            break;
                    }
                }
            }
        }

        private void Data_Initialized(object sender, EventArgs e)
        {
            Startup();
        }

        /// <summary>
        /// Two separate checks. The Expense tab falls back to Month when expenses are disabled
        /// system-wide or not allowed for the current user. The Time tab falls back to Month when
        /// time is disabled system-wide. Both moves go to Month, and Month is never the Time tab,
        /// so at most one move happens.
        /// </summary>
        private void Data_UserChanged(object sender, UserChangedEventArgs e)
        {
            if (timeExpenseTabControl.SelectedItem == ExpenseTabItem)
            {
                if (App.Data.SystemSettings.DisableExpense || !App.Data.CurrentUser.ExpenseAllowed)
                {
                    timeExpenseTabControl.SelectedItem = MonthTabItem;
                }
            }
            if (timeExpenseTabControl.SelectedItem == TimeTabItem)
            {
                if (App.Data.SystemSettings.DisableTime)
                {
                    timeExpenseTabControl.SelectedItem = MonthTabItem;
                }
            }
        }

        /// <summary>
        /// Each Disable* flag moves the selection to Month only when the flag is now true and its
        /// own tab is selected. The new selection raises SelectionChanged, which updates
        /// SelectedTab. Any other property name is ignored.
        /// </summary>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DisableExpense":
                    if (mainViewModel.DisableExpense && timeExpenseTabControl.SelectedItem == ExpenseTabItem)
                    {
                        timeExpenseTabControl.SelectedItem = MonthTabItem;
                    }
                    break;

                case "DisableRejections":
                    if (mainViewModel.DisableRejections && timeExpenseTabControl.SelectedItem == RejectionsTabItem)
                    {
                        timeExpenseTabControl.SelectedItem = MonthTabItem;
                    }
                    break;

                case "DisableSubmit":
                    if (mainViewModel.DisableSubmit && timeExpenseTabControl.SelectedItem == SubmitTabItem)
                    {
                        timeExpenseTabControl.SelectedItem = MonthTabItem;
                    }
                    break;

                case "DisableTime":
                    if (mainViewModel.DisableTime && timeExpenseTabControl.SelectedItem == TimeTabItem)
                    {
                        timeExpenseTabControl.SelectedItem = MonthTabItem;
                    }
                    break;
            }
        }

        /// <summary>
        /// Matches the tab item against each named tab by reference; a null or unknown item maps to
        /// Tab.None. Does nothing before Startup.
        /// </summary>
        private void NotifyViewModelTabChanged(TabItem selectedTabItem)
        {
            if (mainViewModel != null)
            {
                if (selectedTabItem == MonthTabItem)
                {
                    mainViewModel.SelectedTab = Tab.Month;
                }
                else if (selectedTabItem == WeekTabItem)
                {
                    mainViewModel.SelectedTab = Tab.Week;
                }
                else if (selectedTabItem == DayTabItem)
                {
                    mainViewModel.SelectedTab = Tab.Day;
                }
                else if (selectedTabItem == TimeTabItem)
                {
                    mainViewModel.SelectedTab = Tab.Time;
                }
                else if (selectedTabItem == ExpenseTabItem)
                {
                    mainViewModel.SelectedTab = Tab.Expense;
                }
                else if (selectedTabItem == SubmitTabItem)
                {
                    mainViewModel.SelectedTab = Tab.Submit;
                }
                else if (selectedTabItem == RejectionsTabItem)
                {
                    mainViewModel.SelectedTab = Tab.Rejections;
                }
                else if (selectedTabItem == StatementsTabItem)
                {
                    mainViewModel.SelectedTab = Tab.Statements;
                }
                else if (selectedTabItem == ReportsTabItem)
                {
                    mainViewModel.SelectedTab = Tab.Reports;
                }
                else
                {
                    mainViewModel.SelectedTab = Tab.None;
                }
            }
        }

        /// <summary>
        /// Runs for every selection change, including the ones made by the handlers above, so the
        /// view model always reflects what is on screen.
        /// </summary>
        private void TimeExpenseTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (mainViewModel != null)
            {
                NotifyViewModelTabChanged(timeExpenseTabControl.SelectedItem as TabItem);
            }
        }

    }
}
