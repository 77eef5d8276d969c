/*
 * Serializes one reason message about a transaction: its author's ID, name and user type, the
 * action taken, the reason code and note, the time it was written, and the number of the message
 * it answers. The constructor sets only the five strings to empty; the enums and timestamp keep
 * their defaults, and RespondToMessageNumber and TransactionNumber start at zero.
 */
#region Using

using System;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class ReasonMessage
	{
		public ReasonMessage()
		{
			AuthorUserId = string.Empty;
			AuthorUserName = string.Empty;
			ReasonCodeDescription = string.Empty;
			ReasonCodeId = string.Empty;
			ReasonNote = string.Empty;
		}

		[DataMember]
		public string AuthorUserId { get; set; }

		[DataMember]
		public string AuthorUserName { get; set; }

		[DataMember]
		public UserType AuthorUserType { get; set; }

		[DataMember]
		public ReasonAction ReasonAction { get; set; }

		[DataMember]
		public string ReasonCodeDescription { get; set; }

		[DataMember]
		public string ReasonCodeId { get; set; }

		[DataMember]
		public DateTime ReasonMessageDateTime { get; set; }

		[DataMember]
		public string ReasonNote { get; set; }

		[DataMember]
		public int RespondToMessageNumber { get; set; }

		[DataMember]
		public int TransactionNumber { get; set; }

		[DataMember]
		public TransactionType TransactionType { get; set; }
	}
}
