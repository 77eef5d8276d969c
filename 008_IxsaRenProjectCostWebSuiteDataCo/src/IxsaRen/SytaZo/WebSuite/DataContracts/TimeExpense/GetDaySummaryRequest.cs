/*
 * Request asking for one day's summary by Date; an unset Date is sent as DateTime.MinValue, the
 * struct's default.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetDaySummaryRequest : Request
    {
        public GetDaySummaryRequest()
            : base()
        {
        }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
