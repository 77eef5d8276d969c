/*
 * Asks for one pay group by its identifier, which starts as an empty string rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetPayGroupRequest : Request
    {
        public GetPayGroupRequest()
        {
            PayGroupId = String.Empty;
        }

        [DataMember]
        public string PayGroupId { get; set; }
    }
}
