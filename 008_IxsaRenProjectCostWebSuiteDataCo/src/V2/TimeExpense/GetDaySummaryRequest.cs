/*
 * Asks for one day's transactions for a company and user; the date goes through DateOnlyConverter
 * like the other day-level dates.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class GetDaySummaryRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("date")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime Date { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
