/*
 * Converts a V1 list of WeekSummaryCompany to and from its V2 counterpart. A new collection is
 * built, and each item is converted to the other element type as it is added, keeping the original
 * order. Null gives null, and an empty list gives an empty list.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class WeekSummaryCompanyCollection : Collection<WeekSummaryCompany>
	{
		public static implicit operator V2.TimeExpense.WeekSummaryCompanyCollection(WeekSummaryCompanyCollection v1) 
		{
			if (v1 == null)
			{
				return null;
			}

			var v2 = new V2.TimeExpense.WeekSummaryCompanyCollection();
			foreach (var v1i in v1)
			{
				v2.Add(v1i);
			}
			return v2;
		}

		public static implicit operator WeekSummaryCompanyCollection(V2.TimeExpense.WeekSummaryCompanyCollection v2) 
		{
			if (v2 == null)
			{
				return null;
			}

			var v1 = new WeekSummaryCompanyCollection();
			foreach (var v2i in v2)
			{
				v1.Add(v2i);
			}
			return v1;
		}
	}
}
