/*
 * Holds one submitted transaction in the TimeExpense contract: project, task and pay code, time
 * and expense amounts, a status text with the date it changed, and voucher figures for the
 * transaction and for a linked one. It declares no constructor, so every string starts null and
 * every number starts at zero. Data contract deserialization does not run constructors either.
 * SubmittedDateTime is the only nullable date, so it can be absent, while StatusChangedDate and
 * TransactionDate fall back to DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    [DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/TimeExpense" )]
    public class SubmissionTransaction
    {
        [DataMember]
        public string BillingDescription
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

        /// <summary>
        /// This and TimeAmount are both non-nullable, so an amount that is not sent reads as zero
        /// and cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public decimal ExpenseAmount
        {
            get;
            set;
        }

        /// <summary>
        /// The Linked voucher members mirror VoucherNumber, VoucherDocumentAmount,
        /// VoucherRemainingAmount and VoucherStatus below, one set beside the other, and nothing
        /// here keeps them consistent.
        /// </summary>
        [DataMember]
        public int LinkedTransactionNumber
        {
            get;
            set;
        }

        [DataMember]
        public decimal LinkedVoucherDocumentAmount
        {
            get;
            set;
        }

        [DataMember]
        public string LinkedVoucherNumber
        {
            get;
            set;
        }

        [DataMember]
        public decimal LinkedVoucherRemainingAmount
        {
            get;
            set;
        }

        [DataMember]
        public string LinkedVoucherStatus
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
        public string PayCodeId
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

        /// <summary>
        /// Status is free text, while TransactionIsRejected gives the rejected case as a flag, and
        /// no code here ties the two together.
        /// </summary>
        [DataMember]
        public string Status
        {
            get;
            set;
        }

        [DataMember]
        public DateTime StatusChangedDate
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? SubmittedDateTime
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
        public decimal TimeAmount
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
        public bool TransactionIsRejected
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

        [DataMember]
        public decimal VoucherDocumentAmount
        {
            get;
            set;
        }

        [DataMember]
        public string VoucherNumber
        {
            get;
            set;
        }

        [DataMember]
        public decimal VoucherRemainingAmount
        {
            get;
            set;
        }

        [DataMember]
        public string VoucherStatus
        {
            get;
            set;
        }
    }
}
