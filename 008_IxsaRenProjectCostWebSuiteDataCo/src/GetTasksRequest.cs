/*
 * Asks for the tasks of the project given by ProjectNumber, the only member this class adds.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetTasksRequest : Request
    {
        public GetTasksRequest()
        { }

        [DataMember]
        public int ProjectNumber { get; set; }

    }
}
