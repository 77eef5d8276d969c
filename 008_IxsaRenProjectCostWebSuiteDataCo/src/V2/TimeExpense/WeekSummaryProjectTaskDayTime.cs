/*
 * Time side of a day cell, matching the expense side field for field with Hours in place of
 * ExpenseAmount. When a key is missing, the booleans default to false and the numbers to 0.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryProjectTaskDayTime
    {
        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("hours")]
        public decimal Hours { get; set; }

        [JsonProperty("rejectedTransaction")]
        public bool RejectedTransaction { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("transactionOpen")]
        public bool TransactionOpen { get; set; }
    }
}
