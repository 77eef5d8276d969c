/*
 * Holds a company name with its list of project-task week summaries and converts the pair to and
 * from the V2 contract.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class WeekSummaryCompany
    {
        [JsonProperty(PropertyName = "CompanyName")]
        public string CompanyName { get; set; }

        [JsonProperty(PropertyName = "ProjectTaskSummaries")]
        public WeekSummaryProjectTaskCollection ProjectTaskSummaries { get; set; }

        public static implicit operator DataContracts.V2.TimeExpense.WeekSummaryCompany(WeekSummaryCompany v1)
        {
            // A null company summary converts to null.
            if (v1 == null)
            {
                return null;
            }

            // The name is copied directly, while the summary list is assigned across versions;
            // that assignment compiles only if the collection converts implicitly to the V2
            // property type, so the result is either the same list or a new one built by that
            // conversion.
            DataContracts.V2.TimeExpense.WeekSummaryCompany v2 =
                new DataContracts.V2.TimeExpense.WeekSummaryCompany()
                {
                    CompanyName = v1.CompanyName,
                    ProjectTaskSummaries = v1.ProjectTaskSummaries
                };

            return v2;
        }

        public static implicit operator WeekSummaryCompany(DataContracts.V2.TimeExpense.WeekSummaryCompany v2)
        {
            if (v2 == null)
            {
                return null;
            }

            // The reverse conversion handles the list in the same way, so a null list stays null
            // only if the list conversion maps null to null.
            WeekSummaryCompany v1 =
                new WeekSummaryCompany()
                {
                    CompanyName = v2.CompanyName,
                    ProjectTaskSummaries = v2.ProjectTaskSummaries
                };

            return v1;
        }
    }
}
