/*
 * Holds the inputs for deleting one transaction: company, user and transaction number, plus a
 * reason code and note. As a V1 JSON contract, it converts to and from the V2
 * DeleteTransactionRequest by copying all six properties into a new object. Null maps to null
 * either way.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class DeleteTransactionRequest
	{
		[JsonProperty("CompanyId")]
		public string CompanyId { get; set; }

		[JsonProperty("ReasonCodeId")]
		public string ReasonCodeId { get; set; }

		[JsonProperty("ReasonNote")]
		public string ReasonNote { get; set; }

		/// <summary>
		/// A plain int like TransactionNumber, so a value absent from the JSON reads as 0 rather
		/// than null.
		/// </summary>
		[JsonProperty("RespondToMessageNumber")]
		public int RespondToMessageNumber { get; set; }

		[JsonProperty("TransactionNumber")]
		public int TransactionNumber { get; set; }

		[JsonProperty("UserId")]
		public string UserId { get; set; }

		public static implicit operator V2.TimeExpense.DeleteTransactionRequest(DeleteTransactionRequest v1) 
		{
			if (v1 == null)
			{
				return null;
			}
			var v2 = new V2.TimeExpense.DeleteTransactionRequest();
			v2.CompanyId = v1.CompanyId;
			v2.ReasonCodeId = v1.ReasonCodeId;
			v2.ReasonNote = v1.ReasonNote;
			v2.RespondToMessageNumber = v1.RespondToMessageNumber;
			v2.TransactionNumber = v1.TransactionNumber;
			v2.UserId = v1.UserId;

			return v2;
		}

		public static implicit operator DeleteTransactionRequest(V2.TimeExpense.DeleteTransactionRequest v2) 
		{
			if (v2 == null)
			{
				return null;
			}
			var v1 = new DeleteTransactionRequest();
			v1.CompanyId = v2.CompanyId;
			v1.ReasonCodeId = v2.ReasonCodeId;
			v1.ReasonNote = v2.ReasonNote;
			v1.RespondToMessageNumber = v2.RespondToMessageNumber;
			v1.TransactionNumber = v2.TransactionNumber;
			v1.UserId = v2.UserId;

			return v1;
		}
	}
}
