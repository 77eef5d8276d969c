/*
 * Converts lists of recent day-summary transactions between the V1 and V2 contracts in both
 * directions, producing a new collection whose elements are converted one by one.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class RecentDaySummaryTransactionCollection : Collection<RecentDaySummaryTransaction>
    {
        public static implicit operator DataContracts.V2.TimeExpense.RecentDaySummaryTransactionCollection(RecentDaySummaryTransactionCollection v1)
        {
            // Null input gives null output, not an empty list.
            if (v1 == null)
            {
                return null;
            }

            DataContracts.V2.TimeExpense.RecentDaySummaryTransactionCollection v2 =
                 new DataContracts.V2.TimeExpense.RecentDaySummaryTransactionCollection();

            foreach (RecentDaySummaryTransaction o1 in v1)
            {
                // Adding a V1 item to the V2 collection triggers the element type's implicit
                // conversion, and order follows the source.
                v2.Add(o1);
            }

            return v2;
        }

        public static implicit operator RecentDaySummaryTransactionCollection(DataContracts.V2.TimeExpense.RecentDaySummaryTransactionCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            RecentDaySummaryTransactionCollection v1 = new RecentDaySummaryTransactionCollection();

            foreach (DataContracts.V2.TimeExpense.RecentDaySummaryTransaction o2 in v2)
            {
                // The same per-item conversion runs in reverse, so a round trip yields a new
                // collection of the same length.
                v1.Add(o2);
            }

            return v1;
        }
    }
}
