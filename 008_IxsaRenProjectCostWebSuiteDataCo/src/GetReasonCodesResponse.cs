/*
 * Response carrying the reason codes, in the same pattern as the other list responses.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetReasonCodesResponse : Response
    {
        public GetReasonCodesResponse(string message)
            : base(message)
        {
            // An empty collection on the message path keeps ReasonCodes non-null for readers of a
            // message-only response.
            ReasonCodes = new Collection<ReasonCode>();
        }

        public GetReasonCodesResponse(Collection<ReasonCode> reasonCodes)
        {
            ReasonCodes = reasonCodes;
        }

        [DataMember]
        public Collection<ReasonCode> ReasonCodes { get; set; }
    }
}
