/*
 * The reply that lists save errors per transaction. The message constructor starts with an empty
 * Errors list, so Errors is not null there. The other constructor stores the given collection
 * unchanged.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
	[DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
	public class SaveTransactionsResponse : Response
	{
		public SaveTransactionsResponse( string message )
			: base( message )
		{
			Errors = new Collection<SaveTransactionError>();
		}

		public SaveTransactionsResponse( Collection<SaveTransactionError> errors )
		{
			Errors = errors;
		}

		[DataMember]
		public Collection<SaveTransactionError> Errors
		{
			get;
			set;
		}
	}
}
