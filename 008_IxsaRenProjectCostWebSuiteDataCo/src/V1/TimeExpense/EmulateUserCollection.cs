/*
 * Converts emulate-user lists between the V1 and V2 contracts in both directions, creating a fresh
 * target collection each time rather than reusing the source.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class EmulateUserCollection : Collection<EmulateUser>
    {
        public static implicit operator DataContracts.V2.TimeExpense.EmulateUserCollection(EmulateUserCollection v1)
        {
            // A null collection converts to null, so an absent list stays absent across versions.
            if (v1 == null)
            {
                return null;
            }

            DataContracts.V2.TimeExpense.EmulateUserCollection v2 =
                 new DataContracts.V2.TimeExpense.EmulateUserCollection();

            foreach (EmulateUser o1 in v1)
            {
                // Each item is implicitly converted to its V2 type here, and items are appended in
                // enumeration order.
                v2.Add(o1);
            }

            return v2;
        }

        public static implicit operator EmulateUserCollection(DataContracts.V2.TimeExpense.EmulateUserCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            EmulateUserCollection v1 = new EmulateUserCollection();

            foreach (DataContracts.V2.TimeExpense.EmulateUser o2 in v2)
            {
                v1.Add(o2);
            }

            return v1;
        }
    }
}
