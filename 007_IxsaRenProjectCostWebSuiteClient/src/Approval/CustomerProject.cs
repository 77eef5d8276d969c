// ReSharper disable once CheckNamespace
namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    /// <summary>
    /// One selectable project entry, with Include bound to a check box.
    /// </summary>
    public class CustomerProject : Observable
    {
        /// <summary>
        /// Starts true, so a new project is included until it is unchecked.
        /// </summary>
        private bool includeField = true;

        public CustomerProject(string projectId, string projectDescription)
        {
            ProjectDescription = projectDescription;
            ProjectId = projectId;
        }

        #region Properties

        public bool Include
        {
            get
            {
                return includeField;
            }

            set
            {
                // A change is raised only when the value really differs, so repeated sets cause no
                // extra notifications.
                if (value != Include)
                {
                    includeField = value;
                    OnPropertyChanged("Include");
                }
            }
        }

        public string ProjectDescription { get; private set; }

        public string ProjectId { get; private set; }

        #endregion
    }
}
