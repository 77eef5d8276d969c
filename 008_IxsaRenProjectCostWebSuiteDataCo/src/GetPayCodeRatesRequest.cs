/*
 * Asks for the rates of one pay code on one task, as of a transaction date, for a given
 * transaction type.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetPayCodeRatesRequest : Request
    {
        public GetPayCodeRatesRequest()
        {
            // Only PayCodeId gets a default; TaskNumber stays zero and TransactionDate stays
            // DateTime.MinValue until they are set.
            PayCodeId = String.Empty;
        }
        [DataMember]
        public string PayCodeId { get; set; }

        [DataMember]
        public int TaskNumber { get; set; }

        [DataMember]
        public DateTime TransactionDate { get; set; }
        [DataMember]
        public TransactionType TransactionType { get; set; }
    }
}
