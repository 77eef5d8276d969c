/*
 * Returns the saved expense's number together with a linked transaction number, which the time
 * response does not include.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class UpdateExpenseTransactionResponse
    {
        [JsonProperty("linkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
    }
}
