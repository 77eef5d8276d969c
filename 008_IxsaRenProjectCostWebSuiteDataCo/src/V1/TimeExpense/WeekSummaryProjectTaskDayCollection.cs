/*
 * Converts the V1 list of WeekSummaryProjectTaskDay to and from the V2 list by appending each day,
 * in the original order, to a new collection. Add applies WeekSummaryProjectTaskDay's implicit
 * operator, so every non-null day becomes a new object and a null item is added as null. A null
 * list gives null.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class WeekSummaryProjectTaskDayCollection : Collection<WeekSummaryProjectTaskDay>
	{
		public static implicit operator V2.TimeExpense.WeekSummaryProjectTaskDayCollection(WeekSummaryProjectTaskDayCollection v1) 
		{
			if (v1 == null)
			{
				return null;
			}

			var v2 = new V2.TimeExpense.WeekSummaryProjectTaskDayCollection();
			foreach (var v1i in v1)
			{
				v2.Add(v1i);
			}
			return v2;
		}

		public static implicit operator WeekSummaryProjectTaskDayCollection(V2.TimeExpense.WeekSummaryProjectTaskDayCollection v2) 
		{
			if (v2 == null)
			{
				return null;
			}

			var v1 = new WeekSummaryProjectTaskDayCollection();
			foreach (var v2i in v2)
			{
				v1.Add(v2i);
			}
			return v1;
		}
	}
}
