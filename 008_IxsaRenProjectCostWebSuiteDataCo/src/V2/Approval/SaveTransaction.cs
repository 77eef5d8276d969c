/*
 * One edit to an approval transaction within a save batch, identified by TransactionNumber.
 * Amounts, hours and the date are nullable so a request can leave them out, while the approval
 * states, the note operation and the number always hold a value.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class SaveTransaction
    {
        [JsonProperty("attachmentsAdded")]
        public bool AttachmentsAdded { get; set; }

        /// <summary>
        /// Both approval states use the enum from the unversioned Approval namespace, and billing
        /// and cost are set separately.
        /// </summary>
        [JsonProperty("billingApprovalState")]
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.ApprovalState BillingApprovalState { get; set; }

        [JsonProperty("billingDescription")]
        public string BillingDescription { get; set; }

        /// <summary>
        /// A nullable decimal lets a missing key read as null, which stays distinct from an
        /// explicit zero.
        /// </summary>
        [JsonProperty("billingExtendedAmount")]
        public decimal? BillingExtendedAmount { get; set; }

        [JsonProperty("billingQuantity")]
        public decimal? BillingQuantity { get; set; }

        [JsonProperty("billingUnitAmount")]
        public decimal? BillingUnitAmount { get; set; }

        [JsonProperty("changedAttachments")]
        public ChangedAttachmentCollection ChangedAttachments { get; set; }

        [JsonProperty("costApprovalState")]
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.ApprovalState CostApprovalState { get; set; }

        [JsonProperty("hoursPaid")]
        public decimal? HoursPaid { get; set; }

        [JsonProperty("noteOperation")]
        public NoteOperation NoteOperation { get; set; }

        [JsonProperty("noteText")]
        public string NoteText { get; set; }

        [JsonProperty("reasonCodeId")]
        public string ReasonCodeId { get; set; }

        [JsonProperty("reasonNote")]
        public string ReasonNote { get; set; }

        /// <summary>
        /// This date is nullable, unlike the dates in Transaction and SummaryTransaction, and it is
        /// read and written through DateOnlyConverter.
        /// </summary>
        [JsonProperty("transactionDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime? TransactionDate { get; set; }

        [JsonProperty("transactionDescription")]
        public string TransactionDescription { get; set; }

        /// <summary>
        /// Non-nullable, so an absent key becomes 0; SaveTransactionError carries this same number
        /// back.
        /// </summary>
        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
    }
}
