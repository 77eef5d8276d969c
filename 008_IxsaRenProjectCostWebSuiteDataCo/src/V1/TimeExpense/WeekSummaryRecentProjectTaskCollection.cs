/*
 * Converts the V1 list of WeekSummaryRecentProjectTask to and from the V2 list by appending each
 * item, in order, to a new collection. Add applies WeekSummaryRecentProjectTask's implicit
 * operator to each item, so non-null items become new objects and null items stay null. A null
 * list converts to null.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class WeekSummaryRecentProjectTaskCollection : Collection<WeekSummaryRecentProjectTask>
	{
		public static implicit operator V2.TimeExpense.WeekSummaryRecentProjectTaskCollection(WeekSummaryRecentProjectTaskCollection v1) 
		{
			if (v1 == null)
			{
				return null;
			}

			var v2 = new V2.TimeExpense.WeekSummaryRecentProjectTaskCollection();
			foreach (var v1i in v1)
			{
				v2.Add(v1i);
			}
			return v2;
		}

		public static implicit operator WeekSummaryRecentProjectTaskCollection(V2.TimeExpense.WeekSummaryRecentProjectTaskCollection v2) 
		{
			if (v2 == null)
			{
				return null;
			}

			var v1 = new WeekSummaryRecentProjectTaskCollection();
			foreach (var v2i in v2)
			{
				v1.Add(v2i);
			}
			return v1;
		}
	}
}
