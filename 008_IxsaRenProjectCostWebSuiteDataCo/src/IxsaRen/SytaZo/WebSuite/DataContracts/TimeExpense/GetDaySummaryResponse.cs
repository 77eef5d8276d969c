/*
 * Returns one day's transactions plus a list of recent project-task pairs, each as its own nested
 * contract type. The message constructor passes its text to Response and starts both lists empty.
 * The data constructor stores the caller's collections as given. The nested types only hold
 * values, and their constructors replace null strings with empty ones for objects built in code.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetDaySummaryResponse : Response
    {
        /// <summary>
        /// Both lists are created here so a message-only response still serializes as empty
        /// collections rather than null.
        /// </summary>
        public GetDaySummaryResponse(string message)
            : base(message)
        {
            this.Transactions = new Collection<DaySummaryTransaction>();
            this.RecentTransactions = new Collection<RecentDaySummaryTransaction>();
        }

        /// <summary>
        /// Neither collection is copied or null-checked, so a null argument goes out as a null
        /// member and later edits to the caller's collection show in this response; with no base
        /// call written, Response's parameterless constructor runs.
        /// </summary>
        public GetDaySummaryResponse(Collection<DaySummaryTransaction> transactions, Collection<RecentDaySummaryTransaction> recentTransactions)
        {
            this.Transactions = transactions;
            this.RecentTransactions = recentTransactions;
        }

        /// <summary>
        /// No DataMember sets Order or Name, so DataContractSerializer writes members
        /// alphabetically under their property names: renaming a property changes the wire element,
        /// while reordering source lines does not.
        /// </summary>
        [DataMember]
        public Collection<RecentDaySummaryTransaction> RecentTransactions { get; set; }

        [DataMember]
        public Collection<DaySummaryTransaction> Transactions { get; set; }

        [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
        public class DaySummaryTransaction
        {
            /// <summary>
            /// Runs only when code creates the object; DataContractSerializer skips constructors,
            /// so a received instance holds null for any string the sender left out.
            /// </summary>
            public DaySummaryTransaction()
            {
                this.CostCategoryString = string.Empty;
                this.ProjectDescription = string.Empty;
                this.ProjectId = string.Empty;
                this.SubCostCategoryString = string.Empty;
                this.TaskDescription = string.Empty;
                this.TaskId = string.Empty;
                this.TransactionDescription = string.Empty;
            }

            [DataMember]
            public bool AllowLaborCostCategory { get; set; }

            [DataMember]
            public bool AllowNewTransaction { get; set; }

            [DataMember]
            public bool AllowPurchaseCostCategory { get; set; }

            [DataMember]
            public bool AllowSubcontractCostCategory { get; set; }

            [DataMember]
            public string CostCategoryString { get; set; }

            [DataMember]
            public decimal ExpenseAmount { get; set; }

            [DataMember]
            public decimal Hours { get; set; }

            [DataMember]
            public string ProjectDescription { get; set; }

            [DataMember]
            public string ProjectId { get; set; }

            [DataMember]
            public string SubCostCategoryString { get; set; }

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
            public bool TransactionIsClosed { get; set; }

            [DataMember]
            public bool TransactionIsRejected { get; set; }

            [DataMember]
            public int TransactionNumber { get; set; }

            /// <summary>
            /// Sent through the TransactionType enum by member name, so those enum names form part
            /// of this wire format.
            /// </summary>
            [DataMember]
            public TransactionType TransactionType { get; set; }
        }

        /// <summary>
        /// Slimmer entry for a recent project and task, with the same three Allow cost-category
        /// flags as DaySummaryTransaction but no amounts, dates or transaction number.
        /// </summary>
        [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
        public class RecentDaySummaryTransaction
        {
            public RecentDaySummaryTransaction()
            {
                this.ProjectDescription = string.Empty;
                this.ProjectId = string.Empty;
                this.TaskDescription = string.Empty;
                this.TaskId = string.Empty;
            }

            [DataMember]
            public bool AllowLaborCostCategory { get; set; }

            [DataMember]
            public bool AllowPurchaseCostCategory { get; set; }

            [DataMember]
            public bool AllowSubcontractCostCategory { get; set; }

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
        }
    }
}
