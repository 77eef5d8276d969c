/*
 * Response carrying a collection of PayCodeRates entries.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetPayCodeRatesResponse : Response
    {
        public GetPayCodeRatesResponse(string message)
            : base(message)
        {
            // The message path supplies an empty collection, so readers can enumerate PayCodeRates
            // without a null check. The list constructor stores whatever it is given, including
            // null.
            PayCodeRates = new Collection<PayCodeRates>();
        }

        public GetPayCodeRatesResponse(Collection<PayCodeRates> payCodeRates)
        {
            PayCodeRates = payCodeRates;
        }

        [DataMember]
        public Collection<PayCodeRates> PayCodeRates { get; set; }
    }
}
