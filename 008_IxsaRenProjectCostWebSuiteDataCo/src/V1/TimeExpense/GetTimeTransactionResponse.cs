/*
 * Bundles the pay code rates, project, task and time transaction of a V1 time transaction lookup,
 * and converts the bundle to and from its V2 counterpart. Null maps to null, and each of the four
 * members is assigned across as it stands.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;

    public class GetTimeTransactionResponse
    {
        [JsonProperty("PayCodeRates")]
        public PayCodeRates PayCodeRates { get; set; }

        [JsonProperty("Project")]
        public Project Project { get; set; }

        [JsonProperty("Task")]
        public Task Task { get; set; }

        [JsonProperty("Transaction")]
        public TimeTransaction Transaction { get; set; }

        public static implicit operator V2.TimeExpense.GetTimeTransactionResponse(GetTimeTransactionResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // Each nested value here must be assignable to the matching V2 property type, either
            // directly or through a conversion declared on that nested type.
            return new V2.TimeExpense.GetTimeTransactionResponse()
            {
                PayCodeRates = v1.PayCodeRates,
                Project = v1.Project,
                Task = v1.Task,
                Transaction = v1.Transaction,
            };
        }

        public static implicit operator GetTimeTransactionResponse(V2.TimeExpense.GetTimeTransactionResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new GetTimeTransactionResponse()
            {
                PayCodeRates = v2.PayCodeRates,
                Project = v2.Project,
                Task = v2.Task,
                Transaction = v2.Transaction,
            };
        }
    }
}
