/*
 * Lets a V1 list of user companies be assigned to and from the V2 collection. Each operator
 * creates a new collection, appends the source elements in order and returns null for a null
 * source.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class UserCompanyCollection : Collection<UserCompany>
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.UserCompanyCollection(UserCompanyCollection v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.UserCompanyCollection();
            foreach (var p in v1)
            {
                // A source with no elements gives an empty collection, not null.
                v2.Add(p);
            }
            return v2;
        }

        public static implicit operator UserCompanyCollection(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.UserCompanyCollection v2)
        {
            if (v2 == null) return null;

            var v1 = new UserCompanyCollection();
            foreach (var p in v2)
            {
                v1.Add(p);
            }
            return v1;
        }
    }
}
