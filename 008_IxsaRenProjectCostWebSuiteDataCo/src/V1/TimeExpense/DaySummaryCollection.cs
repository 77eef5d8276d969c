/*
 * Converts day-summary lists between the V1 and V2 time-expense contracts in both directions, so
 * code holding one version can pass it where the other is expected with no explicit cast.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class DaySummaryCollection : Collection<DaySummary>
    {
        public static implicit operator DataContracts.V2.TimeExpense.DaySummaryCollection(DaySummaryCollection v1)
        {
            // A null source gives null rather than an empty collection, so the caller can still
            // tell absent from empty.
            if (v1 == null)
            {
                return null;
            }

            DataContracts.V2.TimeExpense.DaySummaryCollection v2 =
                 new DataContracts.V2.TimeExpense.DaySummaryCollection();

            foreach (DaySummary o1 in v1)
            {
                // Each element is converted implicitly to the V2 element type as it is added, in
                // the order the source enumerates them.
                v2.Add(o1);
            }

            return v2;
        }

        public static implicit operator DaySummaryCollection(DataContracts.V2.TimeExpense.DaySummaryCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            DaySummaryCollection v1 = new DaySummaryCollection();

            foreach (DataContracts.V2.TimeExpense.DaySummary o2 in v2)
            {
                v1.Add(o2);
            }

            return v1;
        }
    }
}
