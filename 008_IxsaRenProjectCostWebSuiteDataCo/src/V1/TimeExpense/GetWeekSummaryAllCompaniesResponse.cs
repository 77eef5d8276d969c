/*
 * Holds the week summary companies for a V1 response spanning all companies and converts it both
 * ways to the V2 response. Null input yields null; otherwise the Companies collection is assigned
 * across.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;

    public class GetWeekSummaryAllCompaniesResponse
    {
        [JsonProperty("Companies")]
        public WeekSummaryCompanyCollection Companies { get; set; }

        public static implicit operator V2.TimeExpense.GetWeekSummaryAllCompaniesResponse(GetWeekSummaryAllCompaniesResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // This assignment compiles only while the V1 collection is assignable to the V2
            // property type.
            return new V2.TimeExpense.GetWeekSummaryAllCompaniesResponse()
            {
                Companies = v1.Companies,
            };
        }

        public static implicit operator GetWeekSummaryAllCompaniesResponse(V2.TimeExpense.GetWeekSummaryAllCompaniesResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new GetWeekSummaryAllCompaniesResponse()
            {
                Companies = v2.Companies,
            };
        }
    }
}
