/*
 * Top level of the week summary, grouping one company's project-task rows under the company name.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryCompany
    {
        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        [JsonProperty("projectTaskSummaries")]
        public WeekSummaryProjectTaskCollection ProjectTaskSummaries { get; set; }
    }
}
