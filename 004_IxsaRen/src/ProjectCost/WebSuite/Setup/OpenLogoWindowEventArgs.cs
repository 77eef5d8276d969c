/*
 * Event data that gives the handler a SetupViewModel, and the handler can set a nullable dialog
 * outcome in DialogResult.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal class OpenLogoWindowEventArgs : EventArgs
    {
        public OpenLogoWindowEventArgs(SetupViewModel setupViewModel)
        {
            SetupViewModel = setupViewModel;
        }

        public bool? DialogResult { get; set; }
        public SetupViewModel SetupViewModel { get; private set; }
    }
}
