/*
 * Request carrying only the company identifier for an emulate-users lookup.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    public class GetEmulateUsersRequest
    {
        public string CompanyId { get; set; }
    }
}
