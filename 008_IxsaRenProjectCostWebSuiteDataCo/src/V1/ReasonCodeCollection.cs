/*
 * Converts V1 reason code lists to and from the V2 collection. Each direction allocates a new
 * collection, appends every source element in order and returns null for a null source.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class ReasonCodeCollection : Collection<ReasonCode>
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ReasonCodeCollection(ReasonCodeCollection v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ReasonCodeCollection();
            foreach (var p in v1)
            {
                // The source collection is left unchanged, and later adds or removes on it do not
                // alter the returned collection's membership.
                v2.Add(p);
            }
            return v2;
        }

        public static implicit operator ReasonCodeCollection(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ReasonCodeCollection v2)
        {
            if (v2 == null) return null;

            var v1 = new ReasonCodeCollection();
            foreach (var p in v2)
            {
                v1.Add(p);
            }
            return v1;
        }
    }
}
