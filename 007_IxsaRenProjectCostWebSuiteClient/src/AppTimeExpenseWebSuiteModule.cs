/*
 * Relays user actions in the time-and-expense module to any listeners. Views call the public On...
 * methods, and each one raises the matching event with the caller's sender and the value wrapped
 * in its event-args type. The only state kept is SelectedTab, which is recorded when a tab change
 * is relayed. Three relays check settings from App.Data first: expense, time and submit selections
 * are dropped when the feature is turned off. If no handler has subscribed to an event, calling
 * its method does nothing.
 */
using System;
using System.Collections.Generic;
using IxsaRen.ProjectCost.WebSuite.Client.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Both the events and the On... methods are public, so any component holding this module can
    /// raise an event as well as listen for it.
    /// </summary>
    public class AppTimeExpenseWebSuiteModule
    {
        public event EventHandler<DaySelectedEventArgs> DaySelected;
        public event EventHandler<OpenTransactionEventArgs> ExpenseSelected;
        public event EventHandler<HasRejectionsChangedEventArgs> HasRejectionsChanged;
        public event EventHandler<HasStatementsChangedEventArgs> HasStatementsChanged;
        public event EventHandler<HasUnsubmittedChangedEventArgs> HasUnsubmittedChanged;
        public event EventHandler<EventArgs> MonthSelected;
        public event EventHandler<RejectedTransactionChangedEventArgs> RejectedTransactionChanged;
        public event EventHandler<OpenTransactionEventArgs> RejectionsSelected;
        public event EventHandler<EventArgs> ReportsSelected;
        public event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;
        public event EventHandler<EventArgs> StartOfWeekChanged;
        public event EventHandler<EventArgs> StatementsSelected;
        public event EventHandler<EventArgs> SubmitSelected;
        public event EventHandler<OpenTransactionEventArgs> TimeSelected;
        public event EventHandler<TransactionChangedEventArgs> TransactionChanged;
        public event EventHandler<WeekSelectedEventArgs> WeekSelected;

        public Tab SelectedTab { get; private set; }

        /// <summary>
        /// A null day is forwarded unchanged, so handlers must accept a missing selection.
        /// </summary>
        public void OnDaySelected(object sender, DateTime? selectedDay)
        {
            if(this.DaySelected != null)
            {
                this.DaySelected(sender, new DaySelectedEventArgs(selectedDay));
            }
        }
        public void OnExpenseSelected(object sender, OpenTransaction openTransaction)
        {
            // Expense selection needs two things: expenses must not be disabled system-wide, and
            // the current user must be allowed expenses. If either check fails, the event is not
            // raised even when handlers exist.
            if (!App.Data.SystemSettings.DisableExpense && App.Data.CurrentUser.ExpenseAllowed)
            {
                if (this.ExpenseSelected != null)
                {
                    this.ExpenseSelected(sender, new OpenTransactionEventArgs(openTransaction));
                }
            }
        }
        public void OnHasRejectionsChanged(object sender, bool hasRejections)
        {
            if(this.HasRejectionsChanged != null)
            {
                this.HasRejectionsChanged(sender, new HasRejectionsChangedEventArgs(hasRejections));
            }
        }
        public void OnHasStatementsChanged(object sender, bool hasStatements)
        {
            if (this.HasStatementsChanged != null)
            {
                this.HasStatementsChanged(sender, new HasStatementsChangedEventArgs(hasStatements));
            }
        }
        public void OnHasUnsubmittedChanged(object sender, bool hasUnsubmitted)
        {
            if (this.HasUnsubmittedChanged != null)
            {
                this.HasUnsubmittedChanged(sender, new HasUnsubmittedChangedEventArgs(hasUnsubmitted));
            }
        }
        public void OnMonthSelected(object sender)
        {
            if (this.MonthSelected != null)
            {
                this.MonthSelected(sender, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Only the transaction number is passed on; handlers look up anything else they need.
        /// </summary>
        public void OnRejectedTransactionChanged(object sender, int transactionNumber)
        {
            if(this.RejectedTransactionChanged != null)
            {
                this.RejectedTransactionChanged(sender, new RejectedTransactionChangedEventArgs(transactionNumber));
            }
        }
        public void OnRejectionsSelected(object sender, OpenTransaction openTransaction)
        {
            if (this.RejectionsSelected != null)
            {
                this.RejectionsSelected(sender, new OpenTransactionEventArgs(openTransaction));
            }
        }
        public void OnReportsSelected(object sender)
        {
            if (this.ReportsSelected != null)
            {
                this.ReportsSelected(sender, EventArgs.Empty);
            }
        }
        public void OnSelectedTabChanged(object sender, Tab selectedTab)
        {
            // SelectedTab is stored before the event is raised so that handlers reading it see the
            // new tab. It is stored even when no handler has subscribed.
            this.SelectedTab = selectedTab;

            if (this.SelectedTabChanged != null)
            {
                this.SelectedTabChanged(sender, new SelectedTabChangedEventArgs(selectedTab));
            }
        }
        /// <summary>
        /// The caller's EventArgs object is passed through as is, not replaced with
        /// EventArgs.Empty.
        /// </summary>
        public void OnStartOfWeekChanged(object sender, EventArgs e)
        {
            if(this.StartOfWeekChanged != null)
            {
                this.StartOfWeekChanged(sender, e);
            }
        }
        public void OnStatementsSelected(object sender)
        {
            if(this.StatementsSelected != null)
            {
                this.StatementsSelected(sender, EventArgs.Empty);
            }
        }
        public void OnSubmitSelected(object sender)
        {
            // Submit selection depends on a setting of the current company, not on a system or
            // user setting.
            if (App.Data.CurrentCompany.SubmissionsEnabled)
            {
                if (this.SubmitSelected != null)
                {
                    this.SubmitSelected(sender, EventArgs.Empty);
                }
            }
        }
        public void OnTimeSelected(object sender, OpenTransaction openTransaction)
        {
            // Time selection checks only the system-wide DisableTime flag, with no per-user check
            // like the one for expenses.
            if (!App.Data.SystemSettings.DisableTime)
            {
                if (this.TimeSelected != null)
                {
                    this.TimeSelected(sender, new OpenTransactionEventArgs(openTransaction));
                }
            }
        }
        public void OnTransactionChanged(object sender, DateTime affectedDate)
        {
            // A single date is wrapped in a one-item list, so subscribers always receive a
            // collection. For example, a change on one day arrives as a list holding just that
            // day.
            this.OnTransactionChanged(sender, new List<DateTime>() { affectedDate });
        }
        /// <summary>
        /// The dates are passed to the event args without checks, so a null or empty sequence
        /// reaches handlers unchanged.
        /// </summary>
        public void OnTransactionChanged(object sender, IEnumerable<DateTime> affectedDates)
        {
            if(this.TransactionChanged != null)
            {
                this.TransactionChanged(sender, new TransactionChangedEventArgs(affectedDates));
            }
        }
        public void OnWeekSelected(object sender, DateTime? selectedWeek)
        {
            if (this.WeekSelected != null)
            {
                this.WeekSelected(sender, new WeekSelectedEventArgs(selectedWeek));
            }
        }
    }
}
