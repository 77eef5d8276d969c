/*
 * Payload for approval data: pay groups, summary transactions and two hierarchies.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class GetApprovalDataResponse
    {
        [JsonProperty("payGroups")]
        public PayGroupCollection PayGroups { get; set; }

        [JsonProperty("summaryTransactions")]
        public SummaryTransactionCollection SummaryTransactions { get; set; }

        /// <summary>
        /// The task and user trees share HierarchyNodeCollection, which is flat; each node carries
        /// ParentNodeNumber instead of a list of children.
        /// </summary>
        [JsonProperty("taskHierarchy")]
        public HierarchyNodeCollection TaskHierarchy { get; set; }

        [JsonProperty("userHierarchy")]
        public HierarchyNodeCollection UserHierarchy { get; set; }
    }
}
