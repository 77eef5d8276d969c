/*
 * Carries the dates touched by a transaction change to event handlers, storing the given sequence
 * reference without a null check or copy.
 */
using System;
using System.Collections.Generic;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
	public class TransactionChangedEventArgs : EventArgs
	{
		public TransactionChangedEventArgs(IEnumerable<DateTime> affectedDates)
		{
			AffectedDates = affectedDates;
		}

		public IEnumerable<DateTime> AffectedDates { get; private set; }
	}
}
