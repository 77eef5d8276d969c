/*
 * Response carrying the reason messages for a transaction as a collection.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetReasonMessagesResponse : Response
    {
        public GetReasonMessagesResponse(string message)
            : base(message)
        {
            // The message path sets an empty collection. The collection constructor assigns its
            // argument directly, so a null passed there stays null.
            ReasonMessages = new Collection<ReasonMessage>();
        }

        public GetReasonMessagesResponse(Collection<ReasonMessage> reasonMessages)
        {
            ReasonMessages = reasonMessages;
        }

        [DataMember]
        public Collection<ReasonMessage> ReasonMessages { get; set; }
    }
}
