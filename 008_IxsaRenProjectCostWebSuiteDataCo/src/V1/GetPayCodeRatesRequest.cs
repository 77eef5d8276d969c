using System;
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Get PayCode Rate Request
	/// </summary>
	public class GetPayCodeRatesRequest
	{
		/// <summary>
		/// CompanyId (for a given Authorization)
		/// </summary>
		[Newtonsoft.Json.JsonProperty("CompanyId")]
		public string CompanyId { get; set; }

		/// <summary>
		/// PayCode id for which to retrieve the rate.
		/// Note: The backend may return more than one rate record if they have edited the rates for this PayCode.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("PayCodeId")]
		public string PayCodeId { get; set; }

		/// <summary>
		/// Task number for which to retrieve the rate.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("TaskNumber")]
		public int TaskNumber { get; set; }

		/// <summary>
		/// Transaction date for which to retrieve the rate.
		/// Note: This date is used to lookup the exchange rate (effective date) for the
		/// provided PayCode/TaskNumber. When not provided, the server will use today's exchange
		/// date when determining which rate is effective.  The concept of a rate effective date range is applicable here:
		/// A rate record is good for x period of time, until a rate record for a different effective date lands on the
		/// date the user is requesting the rate quote for.
		/// </summary>
		[Newtonsoft.Json.JsonConverter(typeof(DateOnlyConverter))]
		[Newtonsoft.Json.JsonProperty("TransactionDate")]
		public DateTime TransactionDate { get; set; }

		/// <summary>
		/// Transaction type. (New types maybe added at any time and should be handled.)
		/// </summary>
		[Newtonsoft.Json.JsonProperty("TransactionType")]
		public TransactionType TransactionType { get; set; }

		/// <summary>
		/// UserId for the person who made the call.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("UserId")]
		public string UserId { get; set; }

		/// <summary>
		/// TransactionDate is copied as a full DateTime; trimming it to a date happens only in
		/// DateOnlyConverter when it is serialized. An omitted date arrives as DateTime.MinValue,
		/// not null.
		/// </summary>
		public static implicit operator V2.GetPayCodeRatesRequest(GetPayCodeRatesRequest v1) 
		{
			if (v1 == null) return null;
			return new V2.GetPayCodeRatesRequest() 
			{
				CompanyId = v1.CompanyId, 
				PayCodeId = v1.PayCodeId, 
				TaskNumber = v1.TaskNumber, 
				TransactionDate = v1.TransactionDate, 
				TransactionType = v1.TransactionType, 
				UserId = v1.UserId 
			};
		}

		/// <summary>
		/// Reverse copy of all six fields; null maps to null. TaskNumber 0 and a default date pass
		/// through unchanged.
		/// </summary>
		public static implicit operator GetPayCodeRatesRequest(V2.GetPayCodeRatesRequest v2) 
		{
			if (v2 == null) return null;
			return new GetPayCodeRatesRequest() 
			{
				CompanyId = v2.CompanyId, 
				PayCodeId = v2.PayCodeId, 
				TaskNumber = v2.TaskNumber, 
				TransactionDate = v2.TransactionDate, 
				TransactionType = v2.TransactionType, 
				UserId = v2.UserId 
			};
		}

	}
}
