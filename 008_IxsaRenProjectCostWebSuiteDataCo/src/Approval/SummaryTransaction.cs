/*
 * Describes one transaction in approval lists by its numbers, date, workflow statuses and type, as
 * a mutable object that Newtonsoft.Json can fill through the parameterless constructor.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    public class SummaryTransaction
    {
        public SummaryTransaction()
        {
        }

        public WorkflowStatus BillingWorkflowStatus { get; set; }

        public WorkflowStatus CostWorkflowStatus { get; set; }

        public int CustomerNumber { get; set; }

        /// <summary>
        /// This is a plain int, so an unset link reads as 0.
        /// </summary>
        public int LinkedTransactionNumber { get; set; }

        public bool MyRejection { get; set; }

        public string PayGroupId { get; set; }

        public int TaskNumber { get; set; }

        /// <summary>
        /// Serialized through DateOnlyConverter instead of the default DateTime handling.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        public int TransactionNumber { get; set; }

        public TransactionType TransactionType { get; set; }

        public int UserNumber { get; set; }
    }
}
