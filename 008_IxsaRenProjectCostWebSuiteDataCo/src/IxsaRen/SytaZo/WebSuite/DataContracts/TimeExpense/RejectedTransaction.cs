/*
 * Flat record of one rejected transaction with its user, project, task, date, amounts and
 * TransactionType, listed by GetRejectedTransactionsResponse.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class RejectedTransaction
    {
        /// <summary>
        /// Only four of the six strings are set here: ProjectDescription and TaskDescription stay
        /// null even on an object built in code, so code formatting them must allow null.
        /// </summary>
        public RejectedTransaction()
        {
            this.UserId = string.Empty;
            this.ProjectId = string.Empty;
            this.TaskId = string.Empty;
            this.TransactionDescription = string.Empty;
        }

        [DataMember]
        public decimal ExpenseAmount { get; set; }

        [DataMember]
        public decimal Hours { get; set; }

        [DataMember]
        public string ProjectDescription { get; set; }

        [DataMember]
        public string ProjectId { get; set; }

        [DataMember]
        public string TaskDescription { get; set; }

        [DataMember]
        public string TaskId { get; set; }

        [DataMember]
        public int TaskNumber { get; set; }

        [DataMember]
        public DateTime TransactionDate { get; set; }

        [DataMember]
        public string TransactionDescription { get; set; }

        [DataMember]
        public int TransactionNumber { get; set; }

        /// <summary>
        /// Enum member, sent by its member name under DataContractSerializer.
        /// </summary>
        [DataMember]
        public TransactionType TransactionType { get; set; }

        [DataMember]
        public string UserId { get; set; }
    }
}
