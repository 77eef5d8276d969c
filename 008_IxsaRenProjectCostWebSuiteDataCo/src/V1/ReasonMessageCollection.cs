/*
 * Maps a V1 list of reason messages to and from the V2 collection by building a new collection and
 * adding each element from the source in turn; null maps to null.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class ReasonMessageCollection : Collection<ReasonMessage>
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ReasonMessageCollection(ReasonMessageCollection v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ReasonMessageCollection();
            // Elements are visited in index order, so messages A, B, C arrive in the result as A,
            // B, C.
            foreach (var p in v1)
            {
                v2.Add(p);
            }
            return v2;
        }

        public static implicit operator ReasonMessageCollection(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ReasonMessageCollection v2)
        {
            if (v2 == null) return null;

            var v1 = new ReasonMessageCollection();
            foreach (var p in v2)
            {
                v1.Add(p);
            }
            return v1;
        }
    }
}
