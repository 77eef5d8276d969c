/*
 * Groups a transaction type, a WeekViewDaySummary, a cost quantity and a reason code into one
 * object that is read-only after construction. The constructor stores them unchecked, so a null
 * summary or reason code passes through.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
	public class WeekSaveTransaction
	{
		public WeekSaveTransaction(TransactionType transactionType, WeekViewDaySummary weekViewDaySummary, Decimal costQuantity, ReasonCode reasonCode)
		{
			CostQuantity = costQuantity;
			ReasonCode = reasonCode;
			TransactionType = transactionType;
			WeekViewDaySummary = weekViewDaySummary;
		}

		public Decimal CostQuantity { get; private set; }
		public ReasonCode ReasonCode { get; private set; }
		public TransactionType TransactionType { get; private set; }
		public WeekViewDaySummary WeekViewDaySummary { get; private set; }
	}
}
