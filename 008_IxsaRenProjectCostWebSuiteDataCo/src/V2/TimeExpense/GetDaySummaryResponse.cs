/*
 * Returns a day's transactions together with a separate collection of recent ones; either one
 * stays null if its key is absent.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class GetDaySummaryResponse
    {
        [JsonProperty("recentTransactions")]
        public RecentDaySummaryTransactionCollection RecentTransactions { get; set; }

        [JsonProperty("transactions")]
        public DaySummaryTransactionCollection Transactions { get; set; }
    }
}
