/*
 * Defines the V1 approval summary transaction contract and converts it implicitly to and from the
 * V2 type of the same name. Each JSON name equals its C# property name, so the wire format stays
 * fixed only while the attribute strings stay unchanged. Both operators map null to null and
 * otherwise build a new object by copying all eleven properties one by one. This lets V1 and V2
 * values be passed in place of each other without an explicit cast.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval;
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.Approval
{
    public class SummaryTransaction
    {
        [JsonProperty("BillingWorkflowStatus")]
        public WorkflowStatus BillingWorkflowStatus { get; set; }

        [JsonProperty("CostWorkflowStatus")]
        public WorkflowStatus CostWorkflowStatus { get; set; }

        [JsonProperty("CustomerNumber")]
        public int CustomerNumber { get; set; }

        [JsonProperty("LinkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }

        [JsonProperty("MyRejection")]
        public bool MyRejection { get; set; }

        [JsonProperty("PayGroupId")]
        public string PayGroupId { get; set; }

        [JsonProperty("TaskNumber")]
        public int TaskNumber { get; set; }

        /// <summary>
        /// The date goes through DateOnlyConverter instead of Newtonsoft's default date handling,
        /// while the C# value stays a full DateTime.
        /// </summary>
        [JsonProperty("TransactionDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("TransactionType")]
        public TransactionType TransactionType { get; set; }

        [JsonProperty("UserNumber")]
        public int UserNumber { get; set; }

        /// <summary>
        /// A property added to either type is left at its default on the result unless it is listed
        /// in this initializer. For example, a TransactionNumber of 42 comes out as 42 on the new
        /// V2 object.
        /// </summary>
        public static implicit operator V2.Approval.SummaryTransaction(SummaryTransaction v1)
        {
            if (v1 == null) return null;
            V2.Approval.SummaryTransaction v2 = new V2.Approval.SummaryTransaction() { BillingWorkflowStatus = v1.BillingWorkflowStatus, CostWorkflowStatus = v1.CostWorkflowStatus, CustomerNumber = v1.CustomerNumber, LinkedTransactionNumber = v1.LinkedTransactionNumber, MyRejection = v1.MyRejection, PayGroupId = v1.PayGroupId, TaskNumber = v1.TaskNumber, TransactionDate = v1.TransactionDate, TransactionNumber = v1.TransactionNumber, TransactionType = v1.TransactionType, UserNumber = v1.UserNumber };
            return v2;
        }

        /// <summary>
        /// Mirror of the V1-to-V2 operator. A null input yields null rather than throwing, and this
        /// also holds when the conversion runs silently on an assignment.
        /// </summary>
        public static implicit operator SummaryTransaction(V2.Approval.SummaryTransaction v2)
        {
            if (v2 == null) return null;
            SummaryTransaction v1 = new SummaryTransaction() { BillingWorkflowStatus = v2.BillingWorkflowStatus, CostWorkflowStatus = v2.CostWorkflowStatus, CustomerNumber = v2.CustomerNumber, LinkedTransactionNumber = v2.LinkedTransactionNumber, MyRejection = v2.MyRejection, PayGroupId = v2.PayGroupId, TaskNumber = v2.TaskNumber, TransactionDate = v2.TransactionDate, TransactionNumber = v2.TransactionNumber, TransactionType = v2.TransactionType, UserNumber = v2.UserNumber };
            return v1;
        }
    }
}
