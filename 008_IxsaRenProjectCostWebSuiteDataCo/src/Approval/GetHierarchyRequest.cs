/*
 * A request for the approval hierarchy, narrowed by a WorkflowStatus that reads as the enum's zero
 * value when left unset.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    [DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
    public class GetHierarchyRequest : Request
    {
        public GetHierarchyRequest()
        {
        }

        [DataMember]
        public WorkflowStatus WorkflowStatus
        {
            get;
            set;
        }
    }
}
