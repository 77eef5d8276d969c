/*
 * Converts lists of submission transactions between the V1 and V2 contracts in both directions by
 * appending each element, implicitly converted, to a fresh collection.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class SubmissionTransactionCollection : Collection<SubmissionTransaction>
    {
        public static implicit operator DataContracts.V2.TimeExpense.SubmissionTransactionCollection(SubmissionTransactionCollection v1)
        {
            // A null collection gives null, so callers must still check the result for null.
            if (v1 == null)
            {
                return null;
            }

            DataContracts.V2.TimeExpense.SubmissionTransactionCollection v2 =
                 new DataContracts.V2.TimeExpense.SubmissionTransactionCollection();

            foreach (SubmissionTransaction o1 in v1)
            {
                // The element's implicit conversion runs here, so the count and order match the
                // source.
                v2.Add(o1);
            }

            return v2;
        }

        public static implicit operator SubmissionTransactionCollection(DataContracts.V2.TimeExpense.SubmissionTransactionCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            SubmissionTransactionCollection v1 = new SubmissionTransactionCollection();

            foreach (DataContracts.V2.TimeExpense.SubmissionTransaction o2 in v2)
            {
                // The backward loop converts each V2 item to V1 the same way, keeping the two
                // directions symmetric.
                v1.Add(o2);
            }

            return v1;
        }
    }
}
