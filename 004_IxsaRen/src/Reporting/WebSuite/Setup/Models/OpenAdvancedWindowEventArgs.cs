/*
 * Event data holding a SetupViewModel, fixed at construction, and a DialogResult that the event's
 * handler may set for the raiser to read.
 */
using IxsaRen.Reporting.WebSuite.Setup.ViewModels;
using System;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    internal class OpenAdvancedWindowEventArgs : EventArgs
    {
        public OpenAdvancedWindowEventArgs(SetupViewModel setupViewModel)
        {
            this.SetupViewModel = setupViewModel;
        }

        public bool? DialogResult { get; set; }

        public SetupViewModel SetupViewModel { get; private set; }
    }
}
