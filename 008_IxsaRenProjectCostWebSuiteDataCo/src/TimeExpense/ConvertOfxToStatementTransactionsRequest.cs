/*
 * Request carrying a whole OFX document as one string to be converted into statement transactions;
 * the document starts empty rather than null.
 */
#region Using

using System;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02/TimeExpense")]
	public class ConvertOfxToStatementTransactionsRequest : Request
	{
		public ConvertOfxToStatementTransactionsRequest()
		{
			OfxDocument = String.Empty;
		}

		[DataMember]
		public string OfxDocument { get; set; }
	}
}
