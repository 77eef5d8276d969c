/*
 * Full detail of one transaction as returned by GetTransactionsResponse. It holds cost and billing
 * figures, workflow states, currency, note and attachment flags, and keys for customer, user,
 * task, project and pay group. It contains every property of SummaryTransaction under the same
 * JSON names, so a detail row lines up with its summary through TransactionNumber.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class Transaction
    {
        [JsonProperty("billingDescription")]
        public string BillingDescription { get; set; }

        /// <summary>
        /// All amounts are non-nullable decimals, so an absent key reads as 0 and cannot be told
        /// apart from a real zero, unlike the nullable fields in SaveTransaction.
        /// </summary>
        [JsonProperty("billingExtendedAmount")]
        public decimal BillingExtendedAmount { get; set; }

        [JsonProperty("billingQuantity")]
        public decimal BillingQuantity { get; set; }

        [JsonProperty("billingUnitAmount")]
        public decimal BillingUnitAmount { get; set; }

        [JsonProperty("billingWorkflowStatus")]
        public WorkflowStatus BillingWorkflowStatus { get; set; }

        /// <summary>
        /// Cost has both an extended amount and an entered extended amount, and originating amounts
        /// appear further down. All of them are stored as separate values, and the class derives
        /// none from another.
        /// </summary>
        [JsonProperty("costExtendedAmount")]
        public decimal CostExtendedAmount { get; set; }

        [JsonProperty("costEnteredExtendedAmount")]
        public decimal CostEnteredExtendedAmount { get; set; }

        [JsonProperty("costQuantity")]
        public decimal CostQuantity { get; set; }

        [JsonProperty("costUnitAmount")]
        public decimal CostUnitAmount { get; set; }

        [JsonProperty("costWorkflowStatus")]
        public WorkflowStatus CostWorkflowStatus { get; set; }

        [JsonProperty("creditCardName")]
        public string CreditCardName { get; set; }

        [JsonProperty("currencyDisplayName")]
        public string CurrencyDisplayName { get; set; }
            
        [JsonProperty("currencyId")]
        public string CurrencyId { get; set; }

        [JsonProperty("customerNumber")]
        public int CustomerNumber { get; set; }

        /// <summary>
        /// A missing key gives 0 here, not 1.
        /// </summary>
        [JsonProperty("exchangeRate")]
        public decimal ExchangeRate { get; set; }

        [JsonProperty("hasAttachment")]
        public bool HasAttachment { get; set; }

        [JsonProperty("hasNote")]
        public bool HasNote { get; set; }

        /// <summary>
        /// Hours entered and hours paid are kept separate, and SaveTransaction can send back only
        /// HoursPaid.
        /// </summary>
        [JsonProperty("hoursEntered")]
        public decimal HoursEntered { get; set; }

        [JsonProperty("hoursPaid")]
        public decimal HoursPaid { get; set; }

        [JsonProperty("linkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }

        [JsonProperty("myRejection")]
        public bool MyRejection { get; set; }

        [JsonProperty("originatingCostExtendedAmount")]
        public decimal OriginatingCostExtendedAmount { get; set; }

        [JsonProperty("originatingCostUnitAmount")]
        public decimal OriginatingCostUnitAmount { get; set; }

        [JsonProperty("payCodeDescription")]
        public string PayCodeDescription { get; set; }

        [JsonProperty("payCodeId")]
        public string PayCodeId { get; set; }

        [JsonProperty("payGroupId")]
        public string PayGroupId { get; set; }

        [JsonProperty("projectDescription")]
        public string ProjectDescription { get; set; }

        [JsonProperty("projectId")]
        public string ProjectId { get; set; }

        [JsonProperty("subCostCategory")]
        public string SubCostCategory { get; set; }

        [JsonProperty("taskDescription")]
        public string TaskDescription { get; set; }
        /// <summary>
        /// The task is given both as a string TaskId and an integer TaskNumber, and users likewise
        /// have UserId and UserNumber, while the customer appears only as a number.
        /// </summary>
        [JsonProperty("taskId")]
        public string TaskId { get; set; }

        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }

        /// <summary>
        /// Non-nullable and converted through DateOnlyConverter, unlike
        /// SaveTransaction.TransactionDate.
        /// </summary>
        [JsonProperty("transactionDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("transactionDescription")]
        public string TransactionDescription { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("transactionType")]
        public TransactionType TransactionType { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("userNumber")]
        public int UserNumber { get; set; }

        [JsonProperty("vendorInvoiceNumber")]
        public string VendorInvoiceNumber { get; set; }
    }
}
