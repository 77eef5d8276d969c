/*
 * Adds no members to Collection<UserCompany>, so it serializes as a plain JSON array.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class UserCompanyCollection : Collection<UserCompany>
    { }
}
