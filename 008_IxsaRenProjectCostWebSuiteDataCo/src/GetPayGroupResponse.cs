/*
 * Response carrying one PayGroup.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetPayGroupResponse : Response
    {
        public GetPayGroupResponse(string message)
            : base(message)
        {
            // On the message path an empty PayGroup replaces null; the other constructor stores
            // its argument as given.
            PayGroup = new PayGroup();
        }

        public GetPayGroupResponse(PayGroup payGroup)
        {
            PayGroup = payGroup;
        }

        [DataMember]
        public PayGroup PayGroup { get; set; }
    }
}
