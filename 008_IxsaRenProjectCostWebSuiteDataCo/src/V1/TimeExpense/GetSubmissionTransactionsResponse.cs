/*
 * Wraps a submission transaction collection for the V1 response and converts it to and from the V2
 * response. Both implicit operators return null for null input and otherwise assign the collection
 * property across.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;

    public class GetSubmissionTransactionsResponse
    {
        [JsonProperty("SubmissionTransactions")]
        public SubmissionTransactionCollection SubmissionTransactions { get; set; }

        public static implicit operator V2.TimeExpense.GetSubmissionTransactionsResponse(GetSubmissionTransactionsResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // The V1 collection is assigned straight to the V2 property, so it must be assignable,
            // either as the same type or through a conversion declared on the collection types.
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetSubmissionTransactionsResponse()
            {
                SubmissionTransactions = v1.SubmissionTransactions,
            };
        }

        public static implicit operator GetSubmissionTransactionsResponse(V2.TimeExpense.GetSubmissionTransactionsResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new GetSubmissionTransactionsResponse()
            {
                SubmissionTransactions = v2.SubmissionTransactions,
            };
        }
    }
}
