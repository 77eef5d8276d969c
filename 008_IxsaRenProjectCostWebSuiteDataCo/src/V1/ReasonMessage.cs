using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Defines a reason message item
	/// </summary>
	public class ReasonMessage
	{
		/// <summary>
		/// Author of the reason message, if the specified message is an amendment or
		/// a response to one, that contains the from/to or author of the message.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("AuthorUserId")]
		public string AuthorUserId { get; set; }

		/// <summary>
		/// Author's user name from a lookup.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("AuthorUserName")]
		public string AuthorUserName { get; set; }

		/// <summary>
		/// User type (Employee="E", Manager="M", Administrator="A")
		/// </summary>
		[Newtonsoft.Json.JsonProperty("AuthorUserType")]
		public UserType AuthorUserType { get; set; }

		/// <summary>
		/// Action reason message.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ReasonAction")]
		public ReasonAction ReasonAction { get; set; }

		/// <summary>
		/// Reason Code's description
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ReasonCodeDescription")]
		public string ReasonCodeDescription { get; set; }

		/// <summary>
		/// Predefined Reason Code Id
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ReasonCodeId")]
		public string ReasonCodeId { get; set; }

		/// <summary>
		/// Reason message's date and time.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ReasonMessageDateTime")]
		public DateTime ReasonMessageDateTime { get; set; }

		/// <summary>
		/// Reason message's note
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ReasonNote")]
		public string ReasonNote { get; set; }

		/// <summary>
		/// For a response reason message's reference to the part being responded to.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("RespondToMessageNumber")]
		public int RespondToMessageNumber { get; set; }

		/// <summary>
		/// Transaction number (e.g. Time detail number, Billing Batch number ...)
		/// </summary>
		[Newtonsoft.Json.JsonProperty("TransactionNumber")]
		public int TransactionNumber { get; set; }

		/// <summary>
		/// Transaction type. (New types maybe added at any time and should be handled.)
		/// </summary>
		[Newtonsoft.Json.JsonProperty("TransactionType")]
		public TransactionType TransactionType { get; set; }

		/// <summary>
		/// Copies every reason message field to V2. The enum-typed fields (UserType, ReasonAction,
		/// TransactionType) are assigned straight across, so both versions must share those enum
		/// types or this stops compiling.
		/// </summary>
		public static implicit operator V2.ReasonMessage(ReasonMessage v1) 
		{
			// A null message stays null instead of becoming one with DateTime.MinValue and zero
			// numbers.
			if (v1 == null) return null;
			return new V2.ReasonMessage() 
			{
				AuthorUserId = v1.AuthorUserId, 
				AuthorUserName = v1.AuthorUserName, 
				AuthorUserType = v1.AuthorUserType, 
				ReasonAction = v1.ReasonAction, 
				ReasonCodeDescription = v1.ReasonCodeDescription, 
				ReasonCodeId = v1.ReasonCodeId, 
				ReasonMessageDateTime = v1.ReasonMessageDateTime, 
				ReasonNote = v1.ReasonNote, 
				RespondToMessageNumber = v1.RespondToMessageNumber, 
				TransactionNumber = v1.TransactionNumber, 
				TransactionType = v1.TransactionType 
			};
		}

		/// <summary>
		/// Reverse copy. Int and DateTime fields carry their values even when unset, so 0 and
		/// DateTime.MinValue arrive as real values rather than as missing.
		/// </summary>
		public static implicit operator ReasonMessage(V2.ReasonMessage v2) 
		{
			if (v2 == null) return null;
			return new ReasonMessage() 
			{
				AuthorUserId = v2.AuthorUserId, 
				AuthorUserName = v2.AuthorUserName, 
				AuthorUserType = v2.AuthorUserType, 
				ReasonAction = v2.ReasonAction, 
				ReasonCodeDescription = v2.ReasonCodeDescription, 
				ReasonCodeId = v2.ReasonCodeId, 
				ReasonMessageDateTime = v2.ReasonMessageDateTime, 
				ReasonNote = v2.ReasonNote, 
				RespondToMessageNumber = v2.RespondToMessageNumber, 
				TransactionNumber = v2.TransactionNumber, 
				TransactionType = v2.TransactionType 
			};
		}

	}
}
