using System;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Event args for mediator when a WebSuiteModule is selected
    /// </summary>
    public class WebSuiteModuleSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// The module is stored as given, and null is not rejected.
        /// </summary>
        public WebSuiteModuleSelectedEventArgs(WebSuiteModule webSuiteModule)
        {
            this.WebSuiteModule = webSuiteModule;
        }

        public WebSuiteModule WebSuiteModule { get; private set; }
    }
}
