/*
 * The reply that carries the user and task hierarchies as flat HierarchyNode lists, along with the
 * summary transactions and pay groups. The message constructor fills every collection with an
 * empty one, so a reply built from a message serializes empty lists rather than null. The other
 * constructor stores the given collections unchanged, in the argument order user, task, summaries,
 * pay groups.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
	[DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
	public class GetHierarchyResponse : Response
	{
		public GetHierarchyResponse( string message )
			: base( message )
		{
			PayGroups = new Collection<PayGroup>();
			SummaryTransactions = new Collection<Transaction>();
			TaskHierarchy = new Collection<HierarchyNode>();
			UserHierarchy = new Collection<HierarchyNode>();
		}

		public GetHierarchyResponse( Collection<HierarchyNode> userHierarchy, Collection<HierarchyNode> taskHierarchy, Collection<Transaction> summaryTransactions, Collection<PayGroup> payGroups )
		{
			PayGroups = payGroups;
			SummaryTransactions = summaryTransactions;
			TaskHierarchy = taskHierarchy;
			UserHierarchy = userHierarchy;
		}

		[DataMember]
		public Collection<PayGroup> PayGroups
		{
			get;
			set;
		}

		[DataMember]
		public Collection<Transaction> SummaryTransactions
		{
			get;
			set;
		}

		[DataMember]
		public Collection<HierarchyNode> TaskHierarchy
		{
			get;
			set;
		}

		[DataMember]
		public Collection<HierarchyNode> UserHierarchy
		{
			get;
			set;
		}
	}
}
