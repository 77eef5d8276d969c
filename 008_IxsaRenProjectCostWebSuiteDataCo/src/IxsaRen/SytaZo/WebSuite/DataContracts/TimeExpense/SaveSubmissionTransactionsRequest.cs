/*
 * Request that ties a list of transaction numbers to one SubmissionDateTime.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class SaveSubmissionTransactionsRequest : Request
    {
        public SaveSubmissionTransactionsRequest()
            : base()
        {
        }

        [DataMember]
        public DateTime SubmissionDateTime { get; set; }

        /// <summary>
        /// Not created by the constructor, so it is null unless the caller sets it;
        /// Collection&lt;int&gt; also accepts duplicate numbers.
        /// </summary>
        [DataMember]
        public Collection<int> TransactionNumbers { get; set; }
    }
}
