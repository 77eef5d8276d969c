/*
 * Returns only the time transaction's number, without a linked transaction number.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class UpdateTimeTransactionResponse
    {
        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
    }
}
