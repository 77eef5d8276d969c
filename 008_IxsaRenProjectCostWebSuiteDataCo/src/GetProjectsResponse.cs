/*
 * Response carrying a collection of projects.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts {
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetProjectsResponse : Response {
        public GetProjectsResponse(string message)
            : base(message) {
                // The message path supplies an empty collection. The projects constructor keeps
                // the caller's collection instance rather than a copy.
                Projects = new Collection<Project>();
            }

        public GetProjectsResponse(Collection<Project> projects) {
                Projects = projects;
            }

        [DataMember]
        public Collection<Project> Projects { get; set; }

    }
}
