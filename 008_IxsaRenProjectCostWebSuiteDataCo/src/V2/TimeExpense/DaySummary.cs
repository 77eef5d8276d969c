/*
 * Gives one day's counts and amounts for time entries and for expense entries, with the day sent
 * through DateOnlyConverter.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class DaySummary
    {
        [JsonProperty("date")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime Date { get; set; }

        [JsonProperty("expenseAmount")]
        public decimal ExpenseAmount { get; set; }

        [JsonProperty("expenseCount")]
        public int ExpenseCount { get; set; }

        /// <summary>
        /// TimeAmount is a decimal, so fractional values are kept.
        /// </summary>
        [JsonProperty("timeAmount")]
        public decimal TimeAmount { get; set; }

        [JsonProperty("timeCount")]
        public int TimeCount { get; set; }
    }
}
