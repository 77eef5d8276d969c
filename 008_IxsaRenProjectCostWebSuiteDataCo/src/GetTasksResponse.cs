/*
 * Response carrying a collection of tasks.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetTasksResponse : Response
    {
        public GetTasksResponse(string message)
            : base(message)
        {
            // The message path supplies an empty collection. Task here is not the threading type,
            // since System.Threading.Tasks is not imported.
            Tasks = new Collection<Task>();
        }

        public GetTasksResponse(Collection<Task> tasks)
        {
            Tasks = tasks;
        }

        [DataMember]
        public Collection<Task> Tasks { get; set; }
    }
}
