/*
 * Reply for statement transactions with two paths: the string constructor goes through the base
 * failure constructor and leaves StatementTransactions null, while the collection constructor runs
 * the base success constructor implicitly and stores the given collection reference.
 */
#region Using

using System.Collections.ObjectModel;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02/TimeExpense")]
	public class GetStatementTransactionsResponse : Response
	{
		public GetStatementTransactionsResponse(string message)
			: base(message)
		{
		}

		public GetStatementTransactionsResponse(Collection<StatementTransaction> statementTransactions)
		{
			StatementTransactions = statementTransactions;
		}

		[DataMember]
		public Collection<StatementTransaction> StatementTransactions { get; set; }
	}
}
