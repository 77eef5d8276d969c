/*
 * Returns Submission entries plus a HasMoreSubmissions flag, each entry pairing a nullable
 * submission time with its transaction count.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetSubmissionListResponse : Response
    {
        /// <summary>
        /// No list is created here, so a message-only response carries Submissions as null and
        /// HasMoreSubmissions as false; readers of such a response must allow a null list.
        /// </summary>
        public GetSubmissionListResponse(string message)
            : base(message)
        {
        }

        public GetSubmissionListResponse(Collection<Submission> submissions, bool hasMoreSubmissions)
        {
            this.Submissions = submissions;
            this.HasMoreSubmissions = hasMoreSubmissions;
        }

        [DataMember]
        public bool HasMoreSubmissions { get; set; }

        [DataMember]
        public Collection<Submission> Submissions { get; set; }

        [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
        public class Submission
        {
            public Submission()
            {
            }

            /// <summary>
            /// Nullable, so an entry can carry no submission time at all.
            /// </summary>
            [DataMember]
            public DateTime? SubmissionDateTime { get; set; }

            [DataMember]
            public int TransactionCount { get; set; }
        }
    }
}
