/*
 * Identifies one transaction by company, user and transaction number for a V1 lookup. Its implicit
 * conversions to and from the V2 request return null for null and otherwise copy the three
 * properties.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;

    public class GetTransactionRequest
    {
        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// This is a plain int, so JSON without the field deserializes to 0, and the conversions
        /// copy that 0 like any other number.
        /// </summary>
        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        public static implicit operator V2.TimeExpense.GetTransactionRequest(GetTransactionRequest v1)
        {
            if (v1 == null)
            {
                return null;
            }

            return new V2.TimeExpense.GetTransactionRequest()
            {
                CompanyId = v1.CompanyId,
                TransactionNumber = v1.TransactionNumber,
                UserId = v1.UserId,
            };
        }

        public static implicit operator GetTransactionRequest(V2.TimeExpense.GetTransactionRequest v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new GetTransactionRequest()
            {
                CompanyId = v2.CompanyId,
                TransactionNumber = v2.TransactionNumber,
                UserId = v2.UserId,
            };
        }
    }
}
