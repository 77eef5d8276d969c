/*
 * Event data carrying a SetupViewModel that cannot be replaced, together with a settable
 * DialogResult through which the handler reports its outcome back to the raiser.
 */
using IxsaRen.Reporting.WebSuite.Setup.ViewModels;
using System;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    internal class OpenIISInfoWindowEventArgs : EventArgs
    {
        public OpenIISInfoWindowEventArgs(SetupViewModel setupViewModel)
        {
            this.SetupViewModel = setupViewModel;
        }

        public bool? DialogResult { get; set; }

        public SetupViewModel SetupViewModel { get; private set; }
    }
}
