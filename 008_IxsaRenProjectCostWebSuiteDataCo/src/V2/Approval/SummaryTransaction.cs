/*
 * Lightweight transaction row for the approval lists that carries keys, flags and workflow states
 * but no amounts. Transaction repeats every one of these properties and adds the detail fields.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class SummaryTransaction
    {
        /// <summary>
        /// Billing and cost each have their own WorkflowStatus, so a single row can be at different
        /// stages on each side.
        /// </summary>
        [JsonProperty("billingWorkflowStatus")]
        public WorkflowStatus BillingWorkflowStatus { get; set; }

        [JsonProperty("costWorkflowStatus")]
        public WorkflowStatus CostWorkflowStatus { get; set; }

        [JsonProperty("customerNumber")]
        public int CustomerNumber { get; set; }

        [JsonProperty("linkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }

        [JsonProperty("myRejection")]
        public bool MyRejection { get; set; }

        [JsonProperty("payGroupId")]
        public string PayGroupId { get; set; }

        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }

        /// <summary>
        /// Non-nullable and routed through DateOnlyConverter, so a missing key leaves
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("transactionDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("transactionType")]
        public TransactionType TransactionType { get; set; }

        [JsonProperty("userNumber")]
        public int UserNumber { get; set; }
    }
}
