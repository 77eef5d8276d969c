/*
 * Carries one expense entry in full: cost and billing quantities and amounts, the same amounts in
 * originating form, currency and exchange details, project, task, pay code and tax IDs, approval
 * and status flags, reason fields, and two each of user-defined currency, date and string fields.
 * The class only holds values. No amount is computed or checked here, so extended amounts,
 * exchange rates and originating figures arrive and leave exactly as set.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class ExpenseTransaction
    {
        /// <summary>
        /// The billing and cost sides each have their own quantity, unit amount, extended amount
        /// and approval flag, set independently.
        /// </summary>
        [JsonProperty("billingDescription")]
        public string BillingDescription { get; set; }

        [JsonProperty("billingIsApproved")]
        public bool BillingIsApproved { get; set; }

        [JsonProperty("billingExtendedAmount")]
        public decimal BillingExtendedAmount { get; set; }

        [JsonProperty("billingQuantity")]
        public decimal BillingQuantity { get; set; }

        [JsonProperty("billingUnitAmount")]
        public decimal BillingUnitAmount { get; set; }

        /// <summary>
        /// CostCategory and SubCostCategory are ints here, while DaySummaryTransaction carries only
        /// the string forms; this class has both.
        /// </summary>
        [JsonProperty("costCategory")]
        public int CostCategory { get; set; }

        [JsonProperty("costCategoryString")]
        public string CostCategoryString { get; set; }

        [JsonProperty("costExtendedAmount")]
        public decimal CostExtendedAmount { get; set; }

        [JsonProperty("costIsApproved")]
        public bool CostIsApproved { get; set; }

        [JsonProperty("costQuantity")]
        public decimal CostQuantity { get; set; }

        [JsonProperty("costUnitAmount")]
        public decimal CostUnitAmount { get; set; }

        [JsonProperty("creditCardName")]
        public string CreditCardName { get; set; }

        /// <summary>
        /// Currency is given by CurrencyId and IsoCurrencyCode together with an exchange table ID,
        /// rate and time; a missing rate deserializes to 0.
        /// </summary>
        [JsonProperty("currencyId")]
        public string CurrencyId { get; set; }

        /// <summary>
        /// No DateOnlyConverter is used here, so the time of day is kept, as with
        /// SubmittedDateTime.
        /// </summary>
        [JsonProperty("exchangeDateTime")]
        public DateTime ExchangeDateTime { get; set; }

        [JsonProperty("exchangeRate")]
        public decimal ExchangeRate { get; set; }

        [JsonProperty("exchangeTableId")]
        public string ExchangeTableId { get; set; }

        [JsonProperty("hasAttachment")]
        public bool HasAttachment { get; set; }

        [JsonProperty("hasNote")]
        public bool HasNote { get; set; }

        [JsonProperty("isoCurrencyCode")]
        public string IsoCurrencyCode { get; set; }

        [JsonProperty("isOpen")]
        public bool IsOpen { get; set; }

        [JsonProperty("isRejected")]
        public bool IsRejected { get; set; }

        /// <summary>
        /// This and the other int fields, such as RespondToMessageNumber, default to 0 when absent
        /// from the JSON.
        /// </summary>
        [JsonProperty("linkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }

        [JsonProperty("nontaxableAmount")]
        public decimal NontaxableAmount { get; set; }

        /// <summary>
        /// The four originating amounts mirror the billing and cost unit and extended amounts;
        /// nothing here relates them through ExchangeRate.
        /// </summary>
        [JsonProperty("originatingBillingExtendedAmount")]
        public decimal OriginatingBillingExtendedAmount { get; set; }

        [JsonProperty("originatingBillingUnitAmount")]
        public decimal OriginatingBillingUnitAmount { get; set; }

        [JsonProperty("originatingCostExtendedAmount")]
        public decimal OriginatingCostExtendedAmount { get; set; }

        [JsonProperty("originatingCostUnitAmount")]
        public decimal OriginatingCostUnitAmount { get; set; }

        [JsonProperty("payCodeId")]
        public string PayCodeId { get; set; }

        [JsonProperty("payGroupId")]
        public string PayGroupId { get; set; }

        [JsonProperty("projectId")]
        public string ProjectId { get; set; }

        [JsonProperty("purchaseTaxId")]
        public string PurchaseTaxId { get; set; }

        /// <summary>
        /// The reason code, note and RespondToMessageNumber match the fields of
        /// DeleteTransactionRequest.
        /// </summary>
        [JsonProperty("reasonCodeId")]
        public string ReasonCodeId { get; set; }

        [JsonProperty("reasonNote")]
        public string ReasonNote { get; set; }

        [JsonProperty("respondToMessageNumber")]
        public int RespondToMessageNumber { get; set; }

        /// <summary>
        /// Stays null when the key is absent from the JSON.
        /// </summary>
        [JsonProperty("statementTransaction")]
        public StatementTransaction StatementTransaction { get; set; }

        [JsonProperty("subCostCategory")]
        public int SubCostCategory { get; set; }

        [JsonProperty("subCostCategoryString")]
        public string SubCostCategoryString { get; set; }

        [JsonProperty("submittedDateTime")]
        public DateTime SubmittedDateTime { get; set; }

        [JsonProperty("taskId")]
        public string TaskId { get; set; }

        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }

        /// <summary>
        /// Sent through DateOnlyConverter, like the other day-level dates in these contracts.
        /// </summary>
        [JsonProperty("transactionDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("transactionDescription")]
        public string TransactionDescription { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        /// <summary>
        /// The user-defined currency fields are plain decimals, defaulting to 0 when absent.
        /// </summary>
        [JsonProperty("userDefinedCurrency1")]
        public decimal UserDefinedCurrency1 { get; set; }

        [JsonProperty("userDefinedCurrency2")]
        public decimal UserDefinedCurrency2 { get; set; }

        /// <summary>
        /// Nullable, unlike TransactionDate, so an entry can omit it and the property stays null
        /// rather than DateTime.MinValue.
        /// </summary>
        [JsonProperty("userDefinedDate1")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime? UserDefinedDate1 { get; set; }

        [JsonProperty("userDefinedDate2")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime? UserDefinedDate2 { get; set; }

        [JsonProperty("userDefinedString1")]
        public string UserDefinedString1 { get; set; }

        [JsonProperty("userDefinedString2")]
        public string UserDefinedString2 { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("vendorInvoiceNumber")]
        public string VendorInvoiceNumber { get; set; }
    }
}
