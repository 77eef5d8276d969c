/*
 * Holds one transaction's changes in a save request, keyed by TransactionNumber. The amount, hours
 * and date members are nullable, so a request can leave them empty, which is distinct from sending
 * zero. The constructor creates an empty ChangedAttachmentCollection, so callers can add to it
 * without a null check. Deserialization skips constructors, so received data has that collection
 * only if the sender included it. AttachmentsChanged is a separate flag and is not derived from
 * the collection.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
	[DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
	public class SaveTransaction
	{
		public SaveTransaction()
		{
			ChangedAttachments = new ChangedAttachmentCollection();
		}

		[DataMember]
		public bool AttachmentsChanged
		{
			get;
			set;
		}

		[DataMember]
		public ApprovalState BillingApprovalState
		{
			get;
			set;
		}

		[DataMember]
		public string BillingDescription
		{
			get;
			set;
		}

		[DataMember]
		public decimal? BillingExtendedAmount
		{
			get;
			set;
		}

		[DataMember]
		public decimal? BillingQuantity
		{
			get;
			set;
		}

		[DataMember]
		public decimal? BillingUnitAmount
		{
			get;
			set;
		}

		[DataMember]
		public ChangedAttachmentCollection ChangedAttachments
		{
			get;
			set;
		}

		[DataMember]
		public ApprovalState CostApprovalState
		{
			get;
			set;
		}

		[DataMember]
		public decimal? HoursPaid
		{
			get;
			set;
		}

		[DataMember]
		public NoteOperation NoteOperation
		{
			get;
			set;
		}

		[DataMember]
		public string NoteText
		{
			get;
			set;
		}

		[DataMember]
		public string ReasonCodeId
		{
			get;
			set;
		}

		[DataMember]
		public string ReasonNote
		{
			get;
			set;
		}

		[DataMember]
		public DateTime? TransactionDate
		{
			get;
			set;
		}

		[DataMember]
		public string TransactionDescription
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
