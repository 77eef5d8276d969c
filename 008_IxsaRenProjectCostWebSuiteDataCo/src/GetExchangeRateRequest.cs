/*
 * Asks for the exchange rate of one currency and rate type as of a transaction date; both strings
 * start null.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetExchangeRateRequest : Request
    {
        public GetExchangeRateRequest()
        { }

        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string RateTypeId { get; set; }
        [DataMember]
        public DateTime TransactionDate { get; set; }
    }
}
