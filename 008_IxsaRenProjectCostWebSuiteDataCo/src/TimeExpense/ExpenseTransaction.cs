/*
 * Models a full expense transaction as a mutable JSON contract. It holds billing and cost sides
 * with quantities, unit and extended amounts, plus currency and exchange data and
 * originating-currency amounts. It also carries approval and rejection flags, user-defined fields
 * and a linked statement transaction. A parameterless constructor and public setters let
 * Newtonsoft.Json populate it, and date-only fields pass through DateOnlyConverter.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class ExpenseTransaction
    {
        public ExpenseTransaction()
        {
        }

        public string BillingDescription { get; set; }

        public bool BillingIsApproved { get; set; }

        /// <summary>
        /// Extended amounts are stored as given, and nothing in this class computes them from
        /// quantity and unit amount.
        /// </summary>
        public decimal BillingExtendedAmount { get; set; }

        public decimal BillingQuantity { get; set; }

        public decimal BillingUnitAmount { get; set; }

        public int CostCategory { get; set; }

        /// <summary>
        /// CostCategory and CostCategoryString are separate properties that this class does not
        /// keep in step.
        /// </summary>
        public string CostCategoryString { get; set; }

        public decimal CostExtendedAmount { get; set; }

        public bool CostIsApproved { get; set; }

        public decimal CostQuantity { get; set; }

        public decimal CostUnitAmount { get; set; }

        public string CreditCardName { get; set; }

        public string CurrencyId { get; set; }

        /// <summary>
        /// ExchangeDateTime is a full DateTime with no converter, unlike TransactionDate.
        /// </summary>
        public DateTime ExchangeDateTime { get; set; }

        public decimal ExchangeRate { get; set; }

        public string ExchangeTableId { get; set; }

        public bool HasAttachment { get; set; }

        public bool HasNote { get; set; }

        public string IsoCurrencyCode { get; set; }

        public bool IsOpen { get; set; }

        public bool IsRejected { get; set; }

        public int LinkedTransactionNumber { get; set; }

        public decimal NontaxableAmount { get; set; }

        /// <summary>
        /// Originating amounts sit beside the cost and billing amounts, and no conversion through
        /// ExchangeRate happens here.
        /// </summary>
        public decimal OriginatingBillingExtendedAmount { get; set; }

        public decimal OriginatingBillingUnitAmount { get; set; }

        public decimal OriginatingCostExtendedAmount { get; set; }

        public decimal OriginatingCostUnitAmount { get; set; }

        public string PayCodeId { get; set; }

        public string PayGroupId { get; set; }

        public string ProjectId { get; set; }

        public string PurchaseTaxId { get; set; }

        public string ReasonCodeId { get; set; }

        public string ReasonNote { get; set; }

        public int RespondToMessageNumber { get; set; }

        /// <summary>
        /// This reference stays null unless a caller or the deserializer sets it.
        /// </summary>
        public StatementTransaction StatementTransaction { get; set; }

        public int SubCostCategory { get; set; }

        public string SubCostCategoryString { get; set; }

        public DateTime SubmittedDateTime { get; set; }

        public string TaskId { get; set; }

        public int TaskNumber { get; set; }

        /// <summary>
        /// Serialized through DateOnlyConverter instead of the default DateTime handling.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        public string TransactionDescription { get; set; }

        /// <summary>
        /// The unique number for this expense transaction.  During save operations, if
        /// this is empty, the web service will find and populate the next available
        /// transaction number prior to a successful save operation. A successful add
        /// operation will return the transaction number even if you didn't set the
        /// message number in the save request operation.
        /// </summary>
        public int TransactionNumber { get; set; }

        public decimal UserDefinedCurrency1 { get; set; }

        public decimal UserDefinedCurrency2 { get; set; }

        /// <summary>
        /// Nullable, so an unset user-defined date stays null instead of defaulting to
        /// DateTime.MinValue.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime? UserDefinedDate1 { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime? UserDefinedDate2 { get; set; }

        public string UserDefinedString1 { get; set; }

        public string UserDefinedString2 { get; set; }

        public string UserId { get; set; }

        public string VendorInvoiceNumber { get; set; }
    }
}
