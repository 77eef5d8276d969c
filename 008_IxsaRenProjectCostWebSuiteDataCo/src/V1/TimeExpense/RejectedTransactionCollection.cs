/*
 * Converts rejected-transaction lists between the V1 and V2 contracts both ways by copying every
 * element through its implicit conversion into a newly created collection.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class RejectedTransactionCollection : Collection<RejectedTransaction>
    {
        public static implicit operator DataContracts.V2.TimeExpense.RejectedTransactionCollection(RejectedTransactionCollection v1)
        {
            // A null list maps to null, preserving the difference between missing and empty.
            if (v1 == null)
            {
                return null;
            }

            DataContracts.V2.TimeExpense.RejectedTransactionCollection v2 =
                 new DataContracts.V2.TimeExpense.RejectedTransactionCollection();

            foreach (RejectedTransaction o1 in v1)
            {
                // Every element is appended after implicit conversion, with no filtering, so the
                // length and order are kept.
                v2.Add(o1);
            }

            return v2;
        }

        public static implicit operator RejectedTransactionCollection(DataContracts.V2.TimeExpense.RejectedTransactionCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            RejectedTransactionCollection v1 = new RejectedTransactionCollection();

            foreach (DataContracts.V2.TimeExpense.RejectedTransaction o2 in v2)
            {
                v1.Add(o2);
            }

            return v1;
        }
    }
}
