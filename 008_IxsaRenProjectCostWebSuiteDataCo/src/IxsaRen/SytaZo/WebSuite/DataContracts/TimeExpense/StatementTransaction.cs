/*
 * Flat record of one statement line: card and account details, posted and transaction dates, an
 * amount with an IsCredit flag, a project and task with ProjectInvalid and TaskInvalid flags, and
 * Exclude, IsDuplicate and IsUserImported markers.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class StatementTransaction
    {
        /// <summary>
        /// Every string member starts empty, so instances built in code never hold null text; the
        /// serializer does not run this constructor, so received instances keep null for any string
        /// absent from the payload.
        /// </summary>
        public StatementTransaction()
        {
            this.AccountType = string.Empty;
            this.BillingDescription = string.Empty;
            this.CardName = string.Empty;
            this.FinancialInstitution = string.Empty;
            this.Last4 = string.Empty;
            this.NameOnCard = string.Empty;
            this.OriginalDescription = string.Empty;
            this.ProjectDescription = string.Empty;
            this.ProjectId = string.Empty;
            this.TaskDescription = string.Empty;
            this.TaskId = string.Empty;
            this.TransactionDescription = string.Empty;
            this.TransactionId = string.Empty;
            this.TransactionIdHash = string.Empty;
            this.TransactionType = string.Empty;
            this.UserId = string.Empty;
        }

        [DataMember]
        public string AccountType { get; set; }

        [DataMember]
        public string BillingDescription { get; set; }

        [DataMember]
        public string CardName { get; set; }

        [DataMember]
        public bool Exclude { get; set; }

        [DataMember]
        public string FinancialInstitution { get; set; }

        [DataMember]
        public bool IsCredit { get; set; }

        [DataMember]
        public bool IsDuplicate { get; set; }

        [DataMember]
        public bool IsUserImported { get; set; }

        [DataMember]
        public string Last4 { get; set; }

        [DataMember]
        public string NameOnCard { get; set; }

        [DataMember]
        public string OriginalDescription { get; set; }

        /// <summary>
        /// PostedDate and TransactionDate are separate values with no ordering enforced between
        /// them; each is DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime PostedDate { get; set; }

        [DataMember]
        public string ProjectDescription { get; set; }

        [DataMember]
        public string ProjectId { get; set; }

        [DataMember]
        public bool ProjectInvalid { get; set; }

        [DataMember]
        public string TaskDescription { get; set; }

        [DataMember]
        public string TaskId { get; set; }

        [DataMember]
        public bool TaskInvalid { get; set; }

        /// <summary>
        /// IsCredit is a separate flag, not derived from the sign of TransactionAmount.
        /// </summary>
        [DataMember]
        public decimal TransactionAmount { get; set; }

        [DataMember]
        public DateTime TransactionDate { get; set; }

        [DataMember]
        public string TransactionDescription { get; set; }

        [DataMember]
        public string TransactionId { get; set; }

        /// <summary>
        /// Stored as its own string; nothing in this type computes it from TransactionId.
        /// </summary>
        [DataMember]
        public string TransactionIdHash { get; set; }

        /// <summary>
        /// A plain string here, not the TransactionType enum used by RejectedTransaction and
        /// DaySummaryTransaction, so any text passes through without being checked against enum
        /// names.
        /// </summary>
        [DataMember]
        public string TransactionType { get; set; }

        [DataMember]
        public string UserId { get; set; }
    }
}
