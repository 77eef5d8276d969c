/*
 * Converts lists of day-summary transactions between the V1 and V2 contracts both ways by building
 * a new collection and converting each element implicitly.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class DaySummaryTransactionCollection : Collection<DaySummaryTransaction>
    {
        public static implicit operator DataContracts.V2.TimeExpense.DaySummaryTransactionCollection(DaySummaryTransactionCollection v1)
        {
            // Null maps to null, while an empty source maps to a new empty collection.
            if (v1 == null)
            {
                return null;
            }

            DataContracts.V2.TimeExpense.DaySummaryTransactionCollection v2 =
                 new DataContracts.V2.TimeExpense.DaySummaryTransactionCollection();

            foreach (DaySummaryTransaction o1 in v1)
            {
                // The element conversion runs once per item, and nothing is filtered, so the count
                // and order match the source.
                v2.Add(o1);
            }

            return v2;
        }

        public static implicit operator DaySummaryTransactionCollection(DataContracts.V2.TimeExpense.DaySummaryTransactionCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            DaySummaryTransactionCollection v1 = new DaySummaryTransactionCollection();

            foreach (DataContracts.V2.TimeExpense.DaySummaryTransaction o2 in v2)
            {
                // The reverse path uses the element type's implicit conversion back to V1,
                // mirroring the forward loop.
                v1.Add(o2);
            }

            return v1;
        }
    }
}
