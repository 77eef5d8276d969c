/*
 * Request bounding a month summary by StartDate and EndDate; the two dates are independent
 * properties with no ordering enforced in this type, and unset dates go out as DateTime.MinValue.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetMonthSummaryRequest : Request
    {
        public GetMonthSummaryRequest()
            : base()
        {
        }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }
    }
}
