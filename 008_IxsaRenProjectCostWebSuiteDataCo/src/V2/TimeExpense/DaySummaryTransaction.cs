/*
 * Gives one transaction row for a day view: project and task, cost category strings, hours or
 * expense amount, status flags and its TransactionType.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class DaySummaryTransaction
    {
        /// <summary>
        /// These four flags are plain booleans set by the sender; each is false if its key is
        /// absent.
        /// </summary>
        [JsonProperty("allowLaborCostCategory")]
        public bool AllowLaborCostCategory { get; set; }

        [JsonProperty("allowNewTransaction")]
        public bool AllowNewTransaction { get; set; }

        [JsonProperty("allowPurchaseCostCategory")]
        public bool AllowPurchaseCostCategory { get; set; }

        [JsonProperty("allowSubcontractCostCategory")]
        public bool AllowSubcontractCostCategory { get; set; }

        [JsonProperty("costCategoryString")]
        public string CostCategoryString { get; set; }

        [JsonProperty("expenseAmount")]
        public decimal ExpenseAmount { get; set; }

        /// <summary>
        /// Hours and ExpenseAmount are present on every row; nothing here ties either one to
        /// TransactionType.
        /// </summary>
        [JsonProperty("hours")]
        public decimal Hours { get; set; }

        [JsonProperty("projectDescription")]
        public string ProjectDescription { get; set; }

        [JsonProperty("projectId")]
        public string ProjectId { get; set; }

        [JsonProperty("subCostCategoryString")]
        public string SubCostCategoryString { get; set; }

        [JsonProperty("taskDescription")]
        public string TaskDescription { get; set; }

        [JsonProperty("taskId")]
        public string TaskId { get; set; }

        /// <summary>
        /// TaskNumber is numeric and TaskId is a string; the row carries both.
        /// </summary>
        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }

        /// <summary>
        /// Sent through DateOnlyConverter, unlike date-time fields such as
        /// ExpenseTransaction.SubmittedDateTime.
        /// </summary>
        [JsonProperty("transactionDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("transactionDescription")]
        public string TransactionDescription { get; set; }

        /// <summary>
        /// Closed and rejected are independent flags; nothing here prevents both being true.
        /// </summary>
        [JsonProperty("transactionIsClosed")]
        public bool TransactionIsClosed { get; set; }

        [JsonProperty("transactionIsRejected")]
        public bool TransactionIsRejected { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("transactionType")]
        public TransactionType TransactionType { get; set; }
    }
}
