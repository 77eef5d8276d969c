/*
 * Bundles the user hierarchy, task hierarchy, summary transactions and pay groups returned for
 * approval work, and the constructor stores each argument unchanged.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    public class GetApprovalDataResponse
    {
        public GetApprovalDataResponse(
            Collection<HierarchyNode> userHierarchy,
            Collection<HierarchyNode> taskHierarchy,
            Collection<SummaryTransaction> summaryTransactions,
            Collection<PayGroup> payGroups)
        {
            PayGroups = payGroups;
            SummaryTransactions = summaryTransactions;
            TaskHierarchy = taskHierarchy;
            UserHierarchy = userHierarchy;
        }

        /// <summary>
        /// The property is get-only, so the collection reference is fixed after construction,
        /// though its contents can still change.
        /// </summary>
        public Collection<PayGroup> PayGroups { get; }

        public Collection<SummaryTransaction> SummaryTransactions { get; }

        public Collection<HierarchyNode> TaskHierarchy { get; }

        public Collection<HierarchyNode> UserHierarchy { get; }
    }
}
