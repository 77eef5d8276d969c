/*
 * Response carrying the number assigned to a client error.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts 
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class LogClientErrorResponse : Response
    {

        public LogClientErrorResponse(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Passes no message to the base class. On the message path ErrorNumber stays 0.
        /// </summary>
        public LogClientErrorResponse(int errorNumber)
        {
            ErrorNumber = errorNumber;
        }

        [DataMember]
        public int ErrorNumber { get; set; }
    }
}
