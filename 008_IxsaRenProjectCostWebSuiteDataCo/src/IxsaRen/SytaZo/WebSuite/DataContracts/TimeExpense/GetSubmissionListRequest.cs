/*
 * Request for the submission list; StartFrom is nullable, so a caller may leave it null, which the
 * serializer writes as a nil element rather than a date.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetSubmissionListRequest : Request
    {
        public GetSubmissionListRequest()
            : base()
        {
        }

        [DataMember]
        public DateTime? StartFrom { get; set; }
    }
}
