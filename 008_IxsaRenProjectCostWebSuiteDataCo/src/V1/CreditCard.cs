/*
 * Holds three card details as strings for the V1 contract; its implicit operators copy them to and
 * from the V2 CreditCard and return null for a null source.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class CreditCard
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.CreditCard(CreditCard v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.CreditCard();
            v2.CardName = v1.CardName;
            v2.Last4 = v1.Last4;
            v2.NameOnCard = v1.NameOnCard;
            return v2;
        }

        public static implicit operator CreditCard(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.CreditCard v2)
        {
            if (v2 == null) return null;

            var v1 = new CreditCard();
            v1.CardName = v2.CardName;
            v1.Last4 = v2.Last4;
            v1.NameOnCard = v2.NameOnCard;
            return v1;
        }

        [JsonProperty("CardName")]
        public string CardName { get; set; }

        /// <summary>
        /// Last4 is a string, so leading zeros, as in "0042", survive serialization and conversion.
        /// </summary>
        [JsonProperty("Last4")]
        public string Last4 { get; set; }

        [JsonProperty("NameOnCard")]
        public string NameOnCard { get; set; }
    }
}
