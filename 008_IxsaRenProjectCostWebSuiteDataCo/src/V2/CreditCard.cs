/*
 * Describes a stored card by card name, cardholder name and a last4 string; this type has no full
 * card number field.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class CreditCard
    {
        [JsonProperty("cardName")]
        public string CardName { get; set; }

        [JsonProperty("last4")]
        public string Last4 { get; set; }

        [JsonProperty("nameOnCard")]
        public string NameOnCard { get; set; }
    }
}
