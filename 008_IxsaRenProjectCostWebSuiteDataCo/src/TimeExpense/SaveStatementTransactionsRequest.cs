/*
 * Request to save statement transactions under a SaveStatementTransactionsAction; both
 * constructors start with an empty collection, and the parameterless one leaves Action at its enum
 * default.
 */
#region Using

using System.Collections.ObjectModel;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02/TimeExpense")]
	public class SaveStatementTransactionsRequest : Request
	{
		public SaveStatementTransactionsRequest()
		{
			StatementTransactions = new Collection<StatementTransaction>();
		}

		/// <summary>
		/// This constructor does not chain to the parameterless one, so any new initialization step
		/// must be added to both.
		/// </summary>
		public SaveStatementTransactionsRequest(SaveStatementTransactionsAction action)
		{
			StatementTransactions = new Collection<StatementTransaction>();
			Action = action;
		}

		[DataMember]
		public SaveStatementTransactionsAction Action { get; set; }

		[DataMember]
		public Collection<StatementTransaction> StatementTransactions { get; set; }
	}
}
