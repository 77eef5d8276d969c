/*
 * Converts a V1 list of WeekSummaryProjectTask to and from the V2 list by adding every item, in
 * order, to a new collection. Each Add applies WeekSummaryProjectTask's implicit operator, so each
 * task and its day breakdown are rebuilt. Null gives null, and empty gives empty.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class WeekSummaryProjectTaskCollection : Collection<WeekSummaryProjectTask>
	{
		public static implicit operator V2.TimeExpense.WeekSummaryProjectTaskCollection(WeekSummaryProjectTaskCollection v1) 
		{
			if (v1 == null)
			{
				return null;
			}

			var v2 = new V2.TimeExpense.WeekSummaryProjectTaskCollection();
			foreach (var v1i in v1)
			{
				v2.Add(v1i);
			}
			return v2;
		}

		public static implicit operator WeekSummaryProjectTaskCollection(V2.TimeExpense.WeekSummaryProjectTaskCollection v2) 
		{
			if (v2 == null)
			{
				return null;
			}

			var v1 = new WeekSummaryProjectTaskCollection();
			foreach (var v2i in v2)
			{
				v1.Add(v2i);
			}
			return v1;
		}
	}
}
