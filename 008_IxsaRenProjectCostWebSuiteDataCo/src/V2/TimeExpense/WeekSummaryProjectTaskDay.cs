/*
 * One day cell of a project-task row, holding separate time and expense figures for the same date.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryProjectTaskDay
    {
        /// <summary>
        /// Non-nullable date converted through DateOnlyConverter.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty("date")]
        public DateTime Date { get; set; }

        [JsonProperty("expense")]
        public WeekSummaryProjectTaskDayExpense Expense { get; set; }

        [JsonProperty("time")]
        public WeekSummaryProjectTaskDayTime Time { get; set; }
    }
}
