/*
 * Describes a week per project and task: each ProjectTask holds a collection of Day entries, and
 * each Day splits into an ExpenseData and a TimeData block with a count, a total, a transaction
 * number and open and rejected flags. A second list gives recent project-task pairs with labor and
 * subcontract flags. Objects built in code are non-null at every nested level, from the top lists
 * down to the per-day blocks. The data constructor stores the caller's lists as passed.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetWeekSummaryResponse : Response
    {
        /// <summary>
        /// Both lists start empty so a message-only response serializes as empty collections.
        /// </summary>
        public GetWeekSummaryResponse(string message)
            : base(message)
        {
            this.ProjectTaskSummaries = new Collection<ProjectTask>();
            this.RecentProjectTaskSummaries = new Collection<RecentProjectTask>();
        }

        /// <summary>
        /// Collections are taken by reference, with no copying or null checks.
        /// </summary>
        public GetWeekSummaryResponse(Collection<ProjectTask> projectTaskSummaries, Collection<RecentProjectTask> recentProjectTaskSummaries)
            : base()
        {
            this.ProjectTaskSummaries = projectTaskSummaries;
            this.RecentProjectTaskSummaries = recentProjectTaskSummaries;
        }

        [DataMember]
        public Collection<ProjectTask> ProjectTaskSummaries { get; set; }

        [DataMember]
        public Collection<RecentProjectTask> RecentProjectTaskSummaries { get; set; }

        /// <summary>
        /// Also used by GetWeekSummaryAllCompaniesResponse.Company, so its members appear on the
        /// wire of both responses.
        /// </summary>
        [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
        public class ProjectTask
        {
            public ProjectTask()
            {
                // DaySummary starts empty, and nothing in this type limits its size or keeps its
                // Day entries ordered or unique by Date.
                this.DaySummary = new Collection<Day>();
                this.ProjectDescription = string.Empty;
                this.ProjectId = string.Empty;
                this.TaskDescription = string.Empty;
                this.TaskId = string.Empty;
            }

            [DataMember]
            public bool AllowNewTransaction { get; set; }

            [DataMember]
            public Collection<Day> DaySummary { get; set; }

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

            [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
            public class Day
            {
                /// <summary>
                /// Both sub-blocks are created here, so code reading Expense or Time on a locally
                /// built Day needs no null check; a deserialized Day has them only if the payload
                /// did.
                /// </summary>
                public Day()
                {
                    this.Expense = new ExpenseData();
                    this.Time = new TimeData();
                }

                [DataMember]
                public DateTime Date { get; set; }

                [DataMember]
                public ExpenseData Expense { get; set; }

                [DataMember]
                public TimeData Time { get; set; }

                /// <summary>
                /// ExpenseData and TimeData have the same members, except that the total is
                /// ExpenseAmount in one and Hours in the other; with all defaults a block reads
                /// Count 0, total 0 and both flags false.
                /// </summary>
                [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
                public class ExpenseData
                {
                    public ExpenseData()
                    {
                    }

                    [DataMember]
                    public int Count { get; set; }

                    [DataMember]
                    public decimal ExpenseAmount { get; set; }

                    [DataMember]
                    public bool RejectedTransaction { get; set; }

                    [DataMember]
                    public int TransactionNumber { get; set; }

                    [DataMember]
                    public bool TransactionOpen { get; set; }
                }

                [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
                public class TimeData
                {
                    public TimeData()
                    {
                    }

                    [DataMember]
                    public int Count { get; set; }

                    [DataMember]
                    public decimal Hours { get; set; }

                    [DataMember]
                    public bool RejectedTransaction { get; set; }

                    [DataMember]
                    public int TransactionNumber { get; set; }

                    [DataMember]
                    public bool TransactionOpen { get; set; }
                }
            }
        }

        /// <summary>
        /// Recent pair with only AllowLabor and AllowSubcontract flags, so it has no purchase flag,
        /// unlike RecentDaySummaryTransaction in the day summary.
        /// </summary>
        [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
        public class RecentProjectTask
        {
            public RecentProjectTask()
            {
                this.ProjectDescription = string.Empty;
                this.ProjectId = string.Empty;
                this.TaskDescription = string.Empty;
                this.TaskId = string.Empty;
            }

            [DataMember]
            public bool AllowLabor { get; set; }

            [DataMember]
            public bool AllowSubcontract { get; set; }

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
