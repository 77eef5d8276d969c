/*
 * Converts submission lists between the V1 and V2 contracts both ways, creating a new target
 * collection and converting each submission implicitly as it is added.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class SubmissionCollection : Collection<Submission>
    {
        public static implicit operator DataContracts.V2.TimeExpense.SubmissionCollection(SubmissionCollection v1)
        {
            // Null maps to null, and an empty input gives a new empty collection.
            if (v1 == null)
            {
                return null;
            }

            DataContracts.V2.TimeExpense.SubmissionCollection v2 =
                 new DataContracts.V2.TimeExpense.SubmissionCollection();

            foreach (Submission o1 in v1)
            {
                // Items are appended one by one in enumeration order after implicit conversion,
                // with nothing skipped.
                v2.Add(o1);
            }

            return v2;
        }

        public static implicit operator SubmissionCollection(DataContracts.V2.TimeExpense.SubmissionCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            SubmissionCollection v1 = new SubmissionCollection();

            foreach (DataContracts.V2.TimeExpense.Submission o2 in v2)
            {
                v1.Add(o2);
            }

            return v1;
        }
    }
}
