/*
 * Carries one company identifier, which is set only through the constructor.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    public class UpdateLastUsedCompanyRequest
    {
        public UpdateLastUsedCompanyRequest(string companyId)
        {
            CompanyId = companyId;
        }

        public string CompanyId { get; }
    }
}
