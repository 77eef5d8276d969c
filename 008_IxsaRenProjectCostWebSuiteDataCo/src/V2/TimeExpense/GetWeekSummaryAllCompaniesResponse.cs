/*
 * Wraps a single WeekSummaryCompanyCollection under the companies key, null if absent.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class GetWeekSummaryAllCompaniesResponse
    {
        [JsonProperty("companies")]
        public WeekSummaryCompanyCollection Companies { get; set; }
    }
}
