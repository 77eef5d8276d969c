using System;

namespace IxsaRen.ProjectCost.WebSuite.Client {
    public class QueryUnsavedChangesEventArgs : EventArgs {
        private bool unsavedChanges;

        public QueryUnsavedChangesEventArgs() {
            this.unsavedChanges = false;
        }

        public bool UnsavedChanges {
            get { return unsavedChanges; }
            set {
                // if any page is considered to have unsaved changes,
                // then once this property is set to true its value must
                // remain true
                if (value == true) {
                    unsavedChanges = true;
                }
            }
        }
    }
}
