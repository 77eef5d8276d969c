/*
 * Event data that hands a SetupViewModel to the handler, which can report a nullable dialog
 * outcome back through DialogResult.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal class OpenIISInfoWindowEventArgs : EventArgs
    {
        public OpenIISInfoWindowEventArgs(SetupViewModel setupViewModel)
        {
            SetupViewModel = setupViewModel;
        }

        public bool? DialogResult { get; set; }
        public SetupViewModel SetupViewModel { get; private set; }
    }
}
