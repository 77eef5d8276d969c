/*
 * Names a pay group and carries its pay periods; the collection stays null if the JSON lacks the
 * payPeriods key.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class PayGroup
    {
        [JsonProperty("payGroupDescription")]
        public string PayGroupDescription { get; set; }

        [JsonProperty("payGroupId")]
        public string PayGroupId { get; set; }

        [JsonProperty("payPeriods")]
        public PayPeriodCollection PayPeriods { get; set; }
    }
}
