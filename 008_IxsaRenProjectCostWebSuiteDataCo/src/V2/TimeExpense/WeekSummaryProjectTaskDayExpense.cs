/*
 * Expense side of a day cell. It has the same shape as the time side except that ExpenseAmount
 * takes the place of Hours, and it keeps Count separate from its single TransactionNumber.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryProjectTaskDayExpense
    {
        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("expenseAmount")]
        public decimal ExpenseAmount { get; set; }

        [JsonProperty("rejectedTransaction")]
        public bool RejectedTransaction { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("transactionOpen")]
        public bool TransactionOpen { get; set; }
    }
}
