/*
 * Request for a week summary anchored at StartDate; no end date is sent, and an unset StartDate
 * goes out as DateTime.MinValue.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetWeekSummaryRequest : Request
    {
        public GetWeekSummaryRequest()
            : base()
        {
        }

        [DataMember]
        public DateTime StartDate { get; set; }
    }
}
