/*
 * Describes a payment card by its name, the name on the card and Last4 only; every string starts
 * empty.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class CreditCard
    {
        public CreditCard()
        {
            CardName = String.Empty;
            // Kept as a string, so leading zeros survive.
            Last4 = String.Empty;
            NameOnCard = String.Empty;
        }

        [DataMember]
        public string CardName { get; set; }

        [DataMember]
        public string Last4 { get; set; }

        [DataMember]
        public string NameOnCard { get; set; }
    }
}
