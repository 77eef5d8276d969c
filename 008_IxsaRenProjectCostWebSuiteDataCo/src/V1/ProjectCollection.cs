/*
 * Lets a V1 project list be assigned where the V2 collection is expected, and back again. Each
 * operator builds a new collection, copies the elements in source order and maps null to null.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class ProjectCollection : Collection<Project>
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ProjectCollection(ProjectCollection v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ProjectCollection();
            // An empty source produces an empty collection, not null.
            foreach (var p in v1)
            {
                v2.Add(p);
            }
            return v2;
        }

        public static implicit operator ProjectCollection(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ProjectCollection v2)
        {
            if (v2 == null) return null;

            var v1 = new ProjectCollection();
            foreach (var p in v2)
            {
                v1.Add(p);
            }
            return v1;
        }
    }
}
