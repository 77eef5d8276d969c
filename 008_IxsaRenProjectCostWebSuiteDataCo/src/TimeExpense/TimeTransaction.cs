using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    /// <summary>
    /// Holds both a billing side and a cost side, each with its own quantity, unit amount, extended
    /// amount and approval flag.
    /// </summary>
    public class TimeTransaction
    {
        public TimeTransaction()
        {
        }

        public string BillingDescription { get; set; }

        public bool BillingIsApproved { get; set; }

        public decimal BillingExtendedAmount { get; set; }

        public decimal BillingQuantity { get; set; }

        public decimal BillingUnitAmount { get; set; }

        /// <summary>
        /// CostCategory and SubCostCategory are numeric, and each has a string form beside it; the
        /// two are set separately and nothing here keeps them in step.
        /// </summary>
        public int CostCategory { get; set; }

        public string CostCategoryString { get; set; }

        public decimal CostExtendedAmount { get; set; }

        public bool CostIsApproved { get; set; }

        public decimal CostQuantity { get; set; }

        public decimal CostUnitAmount { get; set; }

        public bool HasAttachment { get; set; }

        public bool HasNote { get; set; }

        public bool IsOpen { get; set; }

        public bool IsRejected { get; set; }

        public string PayCodeId { get; set; }

        public string PayGroupId { get; set; }

        /// <summary>
        /// PayrollQuantity is independent of CostQuantity and BillingQuantity.
        /// </summary>
        public decimal PayrollQuantity { get; set; }

        public string ProjectId { get; set; }

        public string ReasonCodeId { get; set; }

        public string ReasonNote { get; set; }

        /// <summary>
        /// Refers to another message by its number; the int type means zero is sent when it is
        /// unset.
        /// </summary>
        public int RespondToMessageNumber { get; set; }

        public StatementTransaction StatementTransaction { get; set; }

        public int SubCostCategory { get; set; }

        public string SubCostCategoryString { get; set; }

        /// <summary>
        /// SubmittedDateTime keeps its time of day because it has no date-only converter.
        /// </summary>
        public DateTime SubmittedDateTime { get; set; }

        public string TaskId { get; set; }

        public int TaskNumber { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        public string TransactionDescription { get; set; }

        /// <summary>
        /// The unique number for this time transaction.  During save operations, if
        /// this is empty, the web service will find and populate the next available
        /// transaction number prior to a successful save operation. A successful add
        /// operation will return the transaction number even if you didn't set the
        /// message number in the save request operation.
        /// </summary>
        public int TransactionNumber { get; set; }

        public decimal UserDefinedCurrency1 { get; set; }

        public decimal UserDefinedCurrency2 { get; set; }

        /// <summary>
        /// Nullable, so an unset user-defined date is sent as null and not as DateTime.MinValue.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime? UserDefinedDate1 { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime? UserDefinedDate2 { get; set; }

        public string UserDefinedString1 { get; set; }

        public string UserDefinedString2 { get; set; }

        public string UserId { get; set; }
    }
}
