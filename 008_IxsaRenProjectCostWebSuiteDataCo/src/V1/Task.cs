/*
 * Describes one project task for the V1 JSON contract and converts it to and from the V2 Task
 * through implicit operators that copy all twelve properties. TaskCollection's conversions add
 * tasks one by one, and where the element types differ these operators make that possible.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class Task
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Task(Task v1)
        {
            // A null task converts to null rather than throwing.
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Task();
            // These assignments cover every property declared below. A new property must be added
            // here and in the reverse operator, or conversion loses it silently.
            v2.BillingAllowed = v1.BillingAllowed;
            v2.DefaultBillingDescription = v1.DefaultBillingDescription;
            v2.DefaultTransactionDescription = v1.DefaultTransactionDescription;
            v2.ExpenseAllowed = v1.ExpenseAllowed;
            v2.ParentNumber = v1.ParentNumber;
            v2.ProjectId = v1.ProjectId;
            v2.Sequence = v1.Sequence;
            v2.TaskDescription = v1.TaskDescription;
            v2.TaskId = v1.TaskId;
            v2.TaskLevel = v1.TaskLevel;
            v2.TaskNumber = v1.TaskNumber;
            v2.TimeAllowed = v1.TimeAllowed;
            return v2;
        }

        public static implicit operator Task(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Task v2)
        {
            if (v2 == null) return null;

            var v1 = new Task();
            v1.BillingAllowed = v2.BillingAllowed;
            v1.DefaultBillingDescription = v2.DefaultBillingDescription;
            v1.DefaultTransactionDescription = v2.DefaultTransactionDescription;
            v1.ExpenseAllowed = v2.ExpenseAllowed;
            v1.ParentNumber = v2.ParentNumber;
            v1.ProjectId = v2.ProjectId;
            v1.Sequence = v2.Sequence;
            v1.TaskDescription = v2.TaskDescription;
            v1.TaskId = v2.TaskId;
            v1.TaskLevel = v2.TaskLevel;
            v1.TaskNumber = v2.TaskNumber;
            v1.TimeAllowed = v2.TimeAllowed;
            return v1;
        }

        /// <summary>
        /// The three bool flags are false when absent from the JSON, so a payload without
        /// TimeAllowed reads it as false.
        /// </summary>
        [JsonProperty("BillingAllowed")]
        public bool BillingAllowed { get; set; }

        [JsonProperty("DefaultBillingDescription")]
        public string DefaultBillingDescription { get; set; }

        [JsonProperty("DefaultTransactionDescription")]
        public string DefaultTransactionDescription { get; set; }

        [JsonProperty("ExpenseAllowed")]
        public bool ExpenseAllowed { get; set; }

        /// <summary>
        /// ParentNumber, Sequence, TaskLevel and TaskNumber are ints and read as 0 when their keys
        /// are missing.
        /// </summary>
        [JsonProperty("ParentNumber")]
        public int ParentNumber { get; set; }

        [JsonProperty("ProjectId")]
        public string ProjectId { get; set; }

        [JsonProperty("Sequence")]
        public int Sequence { get; set; }

        [JsonProperty("TaskDescription")]
        public string TaskDescription { get; set; }

        [JsonProperty("TaskId")]
        public string TaskId { get; set; }

        [JsonProperty("TaskLevel")]
        public int TaskLevel { get; set; }

        [JsonProperty("TaskNumber")]
        public int TaskNumber { get; set; }

        [JsonProperty("TimeAllowed")]
        public bool TimeAllowed { get; set; }
    }
}
