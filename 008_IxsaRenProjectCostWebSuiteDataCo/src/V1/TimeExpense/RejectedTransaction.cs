/*
 * Describes a V1 rejected time or expense transaction: who entered it, the project and task it was
 * charged to, its date, description, number and type, plus hours and an expense amount. Two
 * implicit operators convert it to and from the V2 type, returning null for null and otherwise
 * copying all twelve properties one for one.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;
    using System;

    public class RejectedTransaction
    {
        /// <summary>
        /// Decimal holds base-ten values exactly, so amounts such as 12.75 hours or 19.99 survive
        /// the conversions without binary rounding. Both fields are present on every row, and
        /// nothing here ties either one to TransactionType.
        /// </summary>
        [JsonProperty("ExpenseAmount")]
        public decimal ExpenseAmount { get; set; }

        [JsonProperty("Hours")]
        public decimal Hours { get; set; }

        [JsonProperty("ProjectDescription")]
        public string ProjectDescription { get; set; }

        [JsonProperty("ProjectId")]
        public string ProjectId { get; set; }

        [JsonProperty("TaskDescription")]
        public string TaskDescription { get; set; }

        [JsonProperty("TaskId")]
        public string TaskId { get; set; }

        [JsonProperty("TaskNumber")]
        public int TaskNumber { get; set; }

        /// <summary>
        /// Only the transaction date uses DateOnlyConverter. A payload without it leaves
        /// DateTime.MinValue.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty("TransactionDate")]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("TransactionDescription")]
        public string TransactionDescription { get; set; }

        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        /// <summary>
        /// TransactionType is assigned across as it stands, so the V2 property must accept this
        /// same type or have a conversion from it.
        /// </summary>
        [JsonProperty("TransactionType")]
        public TransactionType TransactionType { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        public static implicit operator V2.TimeExpense.RejectedTransaction(RejectedTransaction v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // Both directions list the same twelve properties. A property added to one class must
            // be added to both mappings, or it falls back to its default after conversion.
            return new V2.TimeExpense.RejectedTransaction()
            {
                ExpenseAmount = v1.ExpenseAmount,
                Hours = v1.Hours,
                ProjectDescription = v1.ProjectDescription,
                ProjectId = v1.ProjectId,
                TaskDescription = v1.TaskDescription,
                TaskId = v1.TaskId,
                TaskNumber = v1.TaskNumber,
                TransactionDate = v1.TransactionDate,
                TransactionDescription = v1.TransactionDescription,
                TransactionNumber = v1.TransactionNumber,
                TransactionType = v1.TransactionType,
                UserId = v1.UserId,
            };
        }

        public static implicit operator RejectedTransaction(V2.TimeExpense.RejectedTransaction v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new RejectedTransaction()
            {
                ExpenseAmount = v2.ExpenseAmount,
                Hours = v2.Hours,
                ProjectDescription = v2.ProjectDescription,
                ProjectId = v2.ProjectId,
                TaskDescription = v2.TaskDescription,
                TaskId = v2.TaskId,
                TaskNumber = v2.TaskNumber,
                TransactionDate = v2.TransactionDate,
                TransactionDescription = v2.TransactionDescription,
                TransactionNumber = v2.TransactionNumber,
                TransactionType = v2.TransactionType,
                UserId = v2.UserId,
            };
        }
    }
}
