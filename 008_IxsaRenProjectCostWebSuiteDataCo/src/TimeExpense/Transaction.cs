/*
 * Holds one time or expense transaction in the TimeExpense contract. It covers cost and billing
 * quantities and unit and extended amounts with approval flags, currency and exchange details,
 * originating amounts, and pay, project, task and tax identifiers. It also carries reason, note
 * and user-defined fields. The constructor creates an empty RecordNote, so the note can be filled
 * in without first creating it. Deserialization skips constructors, so a received object has a
 * RecordNote only if the sender included one. StatementTransaction gets no default and stays null
 * until assigned.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
	[DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/TimeExpense" )]
	public class Transaction
	{
		public Transaction()
		{
			RecordNote = new RecordNote();
		}

		[DataMember]
		public string BillingDescription
		{
			get;
			set;
		}

		[DataMember]
		public bool BillingIsApproved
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
		/// The category comes as a number here and as text in CostCategoryString, and nothing ties
		/// the two together, so each must be set on its own; the same holds for SubCostCategory and
		/// SubCostCategoryString.
		/// </summary>
		[DataMember]
		public int CostCategory
		{
			get;
			set;
		}

		[DataMember]
		public string CostCategoryString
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
		public bool CostIsApproved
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

		/// <summary>
		/// ExchangeDateTime, ExchangeRate and ExchangeTableId travel with CurrencyId and
		/// IsoCurrencyCode, and this class checks none of them, so an unset rate reads as zero.
		/// </summary>
		[DataMember]
		public DateTime ExchangeDateTime
		{
			get;
			set;
		}

		[DataMember]
		public decimal ExchangeRate
		{
			get;
			set;
		}

		[DataMember]
		public string ExchangeTableId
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
		public string IsoCurrencyCode
		{
			get;
			set;
		}

		[DataMember]
		public bool IsOpen
		{
			get;
			set;
		}

		[DataMember]
		public bool IsRejected
		{
			get;
			set;
		}

		[DataMember]
		public int LinkedTransactionNumber
		{
			get;
			set;
		}

		[DataMember]
		public decimal NontaxableAmount
		{
			get;
			set;
		}

		/// <summary>
		/// The originating amounts sit beside the billing and cost amounts, and this class performs
		/// no conversion between them.
		/// </summary>
		[DataMember]
		public decimal OriginatingBillingExtendedAmount
		{
			get;
			set;
		}

		[DataMember]
		public decimal OriginatingBillingUnitAmount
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
		public decimal PayrollQuantity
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
		public string PurchaseTaxId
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
		public RecordNote RecordNote
		{
			get;
			set;
		}

		[DataMember]
		public int RespondToMessageNumber
		{
			get;
			set;
		}

		[DataMember]
		public StatementTransaction StatementTransaction
		{
			get;
			set;
		}

		[DataMember]
		public int SubCostCategory
		{
			get;
			set;
		}

		[DataMember]
		public string SubCostCategoryString
		{
			get;
			set;
		}

		/// <summary>
		/// Non-nullable here, unlike SubmissionTransaction.SubmittedDateTime, so an unset value
		/// reads as DateTime.MinValue instead of null.
		/// </summary>
		[DataMember]
		public DateTime SubmittedDateTime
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

		[DataMember]
		public DateTime TransactionDate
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

		[DataMember]
		public TransactionType TransactionType
		{
			get;
			set;
		}

		[DataMember]
		public decimal UserDefinedCurrency1
		{
			get;
			set;
		}

		[DataMember]
		public decimal UserDefinedCurrency2
		{
			get;
			set;
		}

		/// <summary>
		/// The user-defined dates are nullable, unlike the other dates in this class, so they can
		/// be left empty.
		/// </summary>
		[DataMember]
		public DateTime? UserDefinedDate1
		{
			get;
			set;
		}

		[DataMember]
		public DateTime? UserDefinedDate2
		{
			get;
			set;
		}

		[DataMember]
		public string UserDefinedString1
		{
			get;
			set;
		}

		[DataMember]
		public string UserDefinedString2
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
		public string VendorInvoiceNumber
		{
			get;
			set;
		}
	}
}
