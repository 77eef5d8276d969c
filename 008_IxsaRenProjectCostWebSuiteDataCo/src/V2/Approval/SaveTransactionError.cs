/*
 * Failure for a single saved transaction, tied to its request item by TransactionNumber and
 * carrying the message text.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class SaveTransactionError
    {
        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
    }
}
