/*
 * One failed entry in a save reply, giving the TransactionNumber of the SaveTransaction it
 * concerns and the error text.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
	[DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
	public class SaveTransactionError
	{
		public SaveTransactionError()
		{
		}

		[DataMember]
		public string ErrorMessage
		{
			get;
			set;
		}

		[DataMember]
		public int TransactionNumber
		{
			get;
			set;
		}
	}
}
