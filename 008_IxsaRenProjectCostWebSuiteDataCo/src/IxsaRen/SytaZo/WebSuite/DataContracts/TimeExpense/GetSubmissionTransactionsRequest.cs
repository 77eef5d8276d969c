/*
 * Request selecting one submission by SubmissionDateTime; the value is nullable, and a null is
 * sent as a nil element rather than a date.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetSubmissionTransactionsRequest : Request
    {
        public GetSubmissionTransactionsRequest()
            : base()
        {
        }

        [DataMember]
        public DateTime? SubmissionDateTime { get; set; }
    }
}
