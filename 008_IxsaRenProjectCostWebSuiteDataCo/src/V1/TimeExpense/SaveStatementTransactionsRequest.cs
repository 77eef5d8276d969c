/*
 * Carries statement transactions to save for one company and user in V1 form, converting to and
 * from the V2 request. Each operator returns null for null and otherwise assigns the three
 * properties across.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;

    public class SaveStatementTransactionsRequest
    {
        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// The collection is handed across as it stands. It must be assignable from one version's
        /// property type to the other's, and whether the two objects then share it depends on those
        /// collection types.
        /// </summary>
        [JsonProperty("StatementTransactions")]
        public StatementTransactionCollection StatementTransactions { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        public static implicit operator V2.TimeExpense.SaveStatementTransactionsRequest(SaveStatementTransactionsRequest v1)
        {
            if (v1 == null)
            {
                return null;
            }

            return new V2.TimeExpense.SaveStatementTransactionsRequest()
            {
                CompanyId = v1.CompanyId,
                StatementTransactions = v1.StatementTransactions,
                UserId = v1.UserId,
            };
        }

        public static implicit operator SaveStatementTransactionsRequest(V2.TimeExpense.SaveStatementTransactionsRequest v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new SaveStatementTransactionsRequest()
            {
                CompanyId = v2.CompanyId,
                StatementTransactions = v2.StatementTransactions,
                UserId = v2.UserId,
            };
        }
    }
}
