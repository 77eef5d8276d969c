/*
 * Returns DaySummary entries, each holding counts and totals of expense and time items for its
 * Date. The message constructor starts an empty list, and the data constructor stores the caller's
 * collection unchanged.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetMonthSummaryResponse : Response
    {
        public GetMonthSummaryResponse(string message)
            : base(message)
        {
            this.DaySummaries = new Collection<DaySummary>();
        }

        /// <summary>
        /// No copy or null check is made, so a null argument leaves DaySummaries null on the wire.
        /// </summary>
        public GetMonthSummaryResponse(Collection<DaySummary> daySummaries)
        {
            this.DaySummaries = daySummaries;
        }

        [DataMember]
        public Collection<DaySummary> DaySummaries { get; set; }

        [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
        public class DaySummary
        {
            /// <summary>
            /// Counts are int and amounts decimal, all defaulting to zero, so an entry with nothing
            /// filled in reads as zeros.
            /// </summary>
            public DaySummary()
            {
            }

            [DataMember]
            public DateTime Date { get; set; }

            [DataMember]
            public decimal ExpenseAmount { get; set; }

            [DataMember]
            public int ExpenseCount { get; set; }

            [DataMember]
            public decimal TimeAmount { get; set; }

            [DataMember]
            public int TimeCount { get; set; }
        }
    }
}
