/*
 * A batch of SaveTransaction entries to save. The parameterless constructor starts with an empty
 * collection, and the other constructor stores whatever it is given, including null.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
	[DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
	public class SaveTransactionsRequest : Request
	{
		public SaveTransactionsRequest()
		{
			Transactions = new Collection<SaveTransaction>();
		}

		public SaveTransactionsRequest( Collection<SaveTransaction> transactions )
		{
			Transactions = transactions;
		}

		[DataMember]
		public Collection<SaveTransaction> Transactions
		{
			get;
			set;
		}
	}
}
