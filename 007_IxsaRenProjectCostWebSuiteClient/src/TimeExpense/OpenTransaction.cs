/*
 * Describes how a time or expense transaction should be opened. There are four modes: an existing
 * entry by number, a new entry for a date, a new entry for a project, task and date, or an
 * existing entry reached from a reason message. Each constructor checks only its own inputs and
 * sets OpenType, which tells a reader which of the other properties hold real values. Properties
 * that a constructor does not set keep their defaults: null strings, default DateTime and zero
 * number. The current company's ProjectSecurityEnabled flag is read once, at construction.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
	public class OpenTransaction
	{
		public OpenTransaction(TransactionType transactionType, Int32 transactionNumber, Boolean isRejected, TabView? returnTo)
		{
			if ((transactionType != TransactionType.Time) && (transactionType != TransactionType.Expense))
			{
				throw new ArgumentOutOfRangeException("transactionType");
			}
			// Only zero is rejected here, so a negative number such as -5 passes this check.
			if (transactionNumber == 0)
			{
				throw new ArgumentOutOfRangeException("transactionNumber");
			}

			// A rejected entry opens as OpenRejected only when the current company has
			// project security enabled; otherwise it opens as a plain existing entry.
			OpenType = (isRejected && App.Data.CurrentCompany.ProjectSecurityEnabled) ? OpenType.OpenRejected : OpenType.OpenExisting;
			ReasonMessage = null;
			ReturnTo = returnTo;
			TransactionNumber = transactionNumber;
			TransactionType = transactionType;
		}

		/// <summary>
		/// This constructor leaves TransactionNumber at 0 and ProjectId and TaskId null, so
		/// consumers must look at OpenType before reading them.
		/// </summary>
		public OpenTransaction(TransactionType transactionType, DateTime transactionDate, TabView? returnTo)
		{
			if ((transactionType != TransactionType.Time) && (transactionType != TransactionType.Expense))
			{
				throw new ArgumentOutOfRangeException("transactionType");
			}
			
			OpenType = OpenType.NewForDate;
			ReasonMessage = null;
			ReturnTo = returnTo;
			TransactionType = transactionType;
			TransactionDate = transactionDate;
		}

		public OpenTransaction(TransactionType transactionType, String projectId, String taskId, DateTime transactionDate, TabView? returnTo)
		{
			if ((transactionType != TransactionType.Time) && (transactionType != TransactionType.Expense))
			{
				throw new ArgumentOutOfRangeException("transactionType");
			}
			// IsNullOrWhiteSpace rejects a value like " ", not just null or empty, and reports it
			// as out of range rather than as null.
			if (String.IsNullOrWhiteSpace(projectId))
			{
				throw new ArgumentOutOfRangeException("projectId");
			}
			if (String.IsNullOrWhiteSpace(taskId))
			{
				throw new ArgumentOutOfRangeException("taskId");
			}
			
			OpenType = OpenType.NewForProjectTaskDate;
			ProjectId = projectId;
			ReasonMessage = null;
			ReturnTo = returnTo;
			TaskId = taskId;
			TransactionDate = transactionDate;
			TransactionType = transactionType;
		}

		/// <summary>
		/// The transaction number and type are taken from the message itself, so no separate number
		/// check runs here.
		/// </summary>
		public OpenTransaction(ReasonMessage reasonMessage, TabView? returnTo)
		{
			if (reasonMessage == null)
			{
				throw new ArgumentNullException("reasonMessage");
			}

			OpenType = OpenType.OpenExisting;
			// With project security disabled, the message is dropped but its number and type are
			// still used, so the entry opens as a plain existing one.
			ReasonMessage = App.Data.CurrentCompany.ProjectSecurityEnabled ? reasonMessage : null;
			ReturnTo = returnTo;
			TransactionNumber = reasonMessage.TransactionNumber;
			TransactionType = reasonMessage.TransactionType;
		}

		public OpenType OpenType { get; private set; }
		public String ProjectId { get; private set; }
		public ReasonMessage ReasonMessage { get; private set; }
		public TabView? ReturnTo { get; private set; }
		public String TaskId { get; private set; }
		public DateTime TransactionDate { get; private set; }
		public Int32 TransactionNumber { get; private set; }
		public TransactionType TransactionType { get; private set; }
	}
}
