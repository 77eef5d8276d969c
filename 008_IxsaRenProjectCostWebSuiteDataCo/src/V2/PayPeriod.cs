/*
 * Describes one pay period by its begin and end dates, with separate flags telling whether time
 * entry and expense entry are closed for it.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class PayPeriod
    {
        [JsonProperty("periodBegin")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime PeriodBegin { get; set; }

        [JsonProperty("periodEnd")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime PeriodEnd { get; set; }

        [JsonProperty("timeClosed")]
        public bool TimeClosed { get; set; }

        [JsonProperty("expenseClosed")]
        public bool ExpenseClosed { get; set; }
    }
}
