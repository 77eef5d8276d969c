/*
 * Holds one transaction as the approval contract returns it, with cost and billing quantities and
 * amounts side by side, each side with its own workflow status. It also carries the user,
 * customer, project, task and pay identifiers that place the transaction. It fills
 * GetTransactionsResponse and the summary lists of the customer, hierarchy and rejection replies.
 * Every amount is a non-nullable decimal, so a member missing from the serialized data reads as
 * zero rather than absent. It shares its class name with the TimeExpense Transaction, so code that
 * imports both namespaces must qualify the name.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
	[DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
	public class Transaction
	{
		public Transaction()
		{
		}

		[DataMember]
		public string BillingDescription
		{
			get;
			set;
		}

		[DataMember]
		public decimal BillingExtendedAmount
		{
			get;
			set;
		}

		[DataMember]
		public decimal BillingQuantity
		{
			get;
			set;
		}

		[DataMember]
		public decimal BillingUnitAmount
		{
			get;
			set;
		}

		/// <summary>
		/// Kept apart from CostWorkflowStatus, so the billing side and the cost side of one
		/// transaction can stand at different stages.
		/// </summary>
		[DataMember]
		public WorkflowStatus BillingWorkflowStatus
		{
			get;
			set;
		}

		[DataMember]
		public decimal CostExtendedAmount
		{
			get;
			set;
		}

		[DataMember]
		public decimal CostEnteredExtendedAmount
		{
			get;
			set;
		}

		[DataMember]
		public decimal CostQuantity
		{
			get;
			set;
		}

		[DataMember]
		public decimal CostUnitAmount
		{
			get;
			set;
		}

		[DataMember]
		public WorkflowStatus CostWorkflowStatus
		{
			get;
			set;
		}

		[DataMember]
		public string CreditCardName
		{
			get;
			set;
		}

		[DataMember]
		public string CurrencyId
		{
			get;
			set;
		}

		[DataMember]
		public int CustomerNumber
		{
			get;
			set;
		}

		[DataMember]
		public bool HasAttachment
		{
			get;
			set;
		}

		[DataMember]
		public bool HasNote
		{
			get;
			set;
		}

		[DataMember]
		public decimal HoursEntered
		{
			get;
			set;
		}

		[DataMember]
		public decimal HoursPaid
		{
			get;
			set;
		}

		/// <summary>
		/// Reads as zero, the int default, when the member is not sent.
		/// </summary>
		[DataMember]
		public int LinkedTransactionNumber
		{
			get;
			set;
		}

		[DataMember]
		public bool MyRejection
		{
			get;
			set;
		}

		[DataMember]
		public decimal OriginatingCostExtendedAmount
		{
			get;
			set;
		}

		[DataMember]
		public decimal OriginatingCostUnitAmount
		{
			get;
			set;
		}

		[DataMember]
		public string PayCodeId
		{
			get;
			set;
		}

		[DataMember]
		public string PayGroupId
		{
			get;
			set;
		}

		[DataMember]
		public string PayCodeDescription
		{
			get;
			set;
		}

		[DataMember]
		public string ProjectDescription
		{
			get;
			set;
		}

		[DataMember]
		public string ProjectId
		{
			get;
			set;
		}

		[DataMember]
		public string SubCostCategory
		{
			get;
			set;
		}

		[DataMember]
		public string TaskDescription
		{
			get;
			set;
		}

		[DataMember]
		public string TaskId
		{
			get;
			set;
		}

		[DataMember]
		public int TaskNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Non-nullable here, so an unset date serializes as DateTime.MinValue, whereas
		/// SaveTransaction declares the same field as DateTime?.
		/// </summary>
		[DataMember]
		public DateTime TransactionDate
		{
			get;
			set;
		}

		/// <summary>
		/// The transaction date and description in one line, as the approval list shows them.
		/// </summary>
		[DataMember]
		public string Description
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

		/// <summary>
		/// SaveTransaction and SaveTransactionError carry this same number, which lets a save error
		/// be matched back to the row it concerns.
		/// </summary>
		[DataMember]
		public int TransactionNumber
		{
			get;
			set;
		}

		[DataMember]
		public TransactionType TransactionType
		{
			get;
			set;
		}

		[DataMember]
		public string UserId
		{
			get;
			set;
		}

		[DataMember]
		public string UserName
		{
			get;
			set;
		}

		[DataMember]
		public int UserNumber
		{
			get;
			set;
		}

		[DataMember]
		public string VendorInvoiceNumber
		{
			get;
			set;
		}
	}
}
