/*
 * Holds one task's day totals from a week-summary response and tracks a pending save or delete of
 * that day's time entry. Saving or Deleting starts an update, and Saved or Deleted ends it. The
 * starting call sets IsUpdating, and Saving also keeps the new hours. The ending call clears
 * IsUpdating and, on success, rewrites the time fields. Each call that changes IsUpdating raises
 * UpdatingChanged so listeners can refresh. The other classes are EventArgs carriers for an open
 * transaction, a selected day, a pay group and a selected week.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
  public class WeekViewDaySummary
  {
		/// <summary>
		/// Backs IsUpdating; true from a successful Saving or Deleting call until its matching
		/// Saved or Deleted.
		/// </summary>
		private bool updating;
		/// <summary>
		/// Hours given to Saving, kept until Saved copies them into TimeHours on success.
		/// </summary>
		private decimal newTimeValue;
		public event EventHandler UpdatingChanged;

		/// <summary>
		/// daySummary.Expense and daySummary.Time are read without a null check, so they must be
		/// non-null as well.
		/// </summary>
		public WeekViewDaySummary(string projectId, string taskId, int taskNumber, GetWeekSummaryResponse.ProjectTask.Day daySummary)
		{
			if (null == daySummary)
			{
				throw new ArgumentNullException("daySummary");
			}

			if (null == projectId)
			{
				throw new ArgumentNullException("projectId");
			}

			if (null == taskId)
			{
				throw new ArgumentNullException("taskId");
			}

			this.Date = daySummary.Date;
			this.ExpenseAmount = daySummary.Expense.ExpenseAmount;
			this.ExpenseCount = daySummary.Expense.Count;
			this.ExpenseIsOpen = daySummary.Expense.TransactionOpen;
			this.ExpenseIsRejected = daySummary.Expense.RejectedTransaction;
			this.ExpenseTransactionNumber = daySummary.Expense.TransactionNumber;
			this.ProjectId = projectId;
			this.TaskId = taskId;
			this.TaskNumber = taskNumber;
			this.TimeCount = daySummary.Time.Count;
			this.TimeHours = daySummary.Time.Hours;
			this.TimeIsOpen = daySummary.Time.TransactionOpen;
			this.TimeIsRejected = daySummary.Time.RejectedTransaction;
			this.TimeTransactionNumber = daySummary.Time.TransactionNumber;
		}
	
     
    public DateTime Date
    {
			get;
			private set;
    }

    public decimal ExpenseAmount
    {
      get;
			private set;
    }

    public int ExpenseCount
    {
      get;
			private set;
    }

    public bool ExpenseIsOpen
    {
      get;
			private set;
    }

    public bool ExpenseIsRejected
    {
      get;
			private set;
    }

    public int ExpenseTransactionNumber
    {
      get;
			private set;
    }

    public string ProjectId
    {
      get;
			set;
    }

		public bool IsUpdating
		{
			get
			{
				return this.updating;
			}

			private set
			{
				this.updating = value;
			}
		}

    public string TaskId
    {
      get;
			set;
    }

    public int TaskNumber
    {
      get;
			set;
    }

    public int TimeCount
    {
      get;
			private set;
    }

    public decimal TimeHours
    {
      get;
			private set;
    }

    public bool TimeIsOpen
    {
      get;
			private set;
    }

    public bool TimeIsRejected
    {
      get;
			private set;
    }

    public int TimeTransactionNumber
    {
      get;
			set;
    }

		/// <summary>
		/// Does nothing while an update is pending, so a second start call before completion is
		/// dropped without raising the event.
		/// </summary>
		public void Deleting()
		{
			if (false == this.IsUpdating)
			{
				this.IsUpdating = true;

				if (null != this.UpdatingChanged)
				{
					this.UpdatingChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Ignored unless an update is pending. On failure the time fields keep their old values
		/// but IsUpdating still clears, so the day can be edited again. Expense fields are never
		/// changed here.
		/// </summary>
		public void Deleted(bool success)
		{
			if (true == this.IsUpdating)
			{
				this.IsUpdating = false;

				if (success)
				{
					this.TimeCount = 0;
					this.TimeHours = 0m;
					this.TimeIsOpen = false;
					this.TimeIsRejected = false;
					this.TimeTransactionNumber = 0;
				}

				if (null != this.UpdatingChanged)
				{
					this.UpdatingChanged(this, EventArgs.Empty);
				}
			}
		}

		public void Saving(decimal timeValue)
		{
			if (false == this.IsUpdating)
			{
				this.IsUpdating = true;
				this.newTimeValue = timeValue;

				if (null != this.UpdatingChanged)
				{
					this.UpdatingChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Example: Saving(7.5m) then Saved(true, 42) gives TimeCount 1, TimeHours 7.5, TimeIsOpen
		/// true and TimeTransactionNumber 42. TimeIsRejected keeps its prior value.
		/// </summary>
		public void Saved(bool success, int transactionNumber)
		{
			if (true == this.IsUpdating)
			{
				this.IsUpdating = false;

				if (success)
				{
					this.TimeCount = 1;
					this.TimeHours = this.newTimeValue;
					this.TimeIsOpen = true;
					this.TimeTransactionNumber = transactionNumber;
				}

				if (null != this.UpdatingChanged)
				{
					this.UpdatingChanged(this, EventArgs.Empty);
				}
			}
		}
	}
  
  public class OpenTransactionEventArgs : EventArgs
  {
    public OpenTransactionEventArgs(OpenTransaction openTransaction)
    {
      this.OpenTransaction = openTransaction;
    }
    
    public OpenTransaction OpenTransaction
    {
      get;
      private set;
    }
  }
  
  public class DaySelectedEventArgs : EventArgs
  {
    public DaySelectedEventArgs(DateTime? selectedDay)
    {
      this.SelectedDay = selectedDay;
    }
    
    /// <summary>
    /// Null when the event carries no day.
    /// </summary>
    public DateTime? SelectedDay
    {
      get;
      private set;
    }
  }
  
  public class PayGroupChangedEventArgs : EventArgs
  {
    public PayGroupChangedEventArgs(string newPayGroupId)
    {
      this.NewPayGroupId = newPayGroupId;
    }

    public string NewPayGroupId
    {
      get;
      set;
    }
  }
  
  public class WeekSelectedEventArgs : EventArgs
  {
    public WeekSelectedEventArgs(DateTime? selectedWeek)
    {
      this.SelectedWeek = selectedWeek;
    }
    
    public DateTime? SelectedWeek
    {
      get;
      private set;
    }
  }
}
