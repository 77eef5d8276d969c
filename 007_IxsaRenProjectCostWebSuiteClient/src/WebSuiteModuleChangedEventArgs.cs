using IxsaRen.ProjectCost.WebSuite.DataContracts;
using System;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Used when the WebSuiteContentPresenter has a new module to navigate 
    /// to.
    /// </summary>
    public class WebSuiteModuleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The old module is nullable so the first navigation, with no previous module, can be
        /// reported.
        /// </summary>
        public WebSuiteModuleChangedEventArgs(WebSuiteModule newWebSuiteModule, WebSuiteModule? oldWebSuiteModule)
        {
            this.NewWebSuiteModule = newWebSuiteModule;
            this.OldWebSuiteModule = oldWebSuiteModule;
        }

        public WebSuiteModule NewWebSuiteModule { get; private set; }
        /// <summary>
        /// Null when there was no previous module.
        /// </summary>
        public WebSuiteModule? OldWebSuiteModule { get; private set; }
    }

}
