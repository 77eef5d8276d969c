/*
 * Event data passing a SetupViewModel, set once in the constructor, and a writable DialogResult
 * that the raiser can inspect after the handlers return.
 */
using IxsaRen.Reporting.WebSuite.Setup.ViewModels;
using System;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    internal class OpenLogoWindowEventArgs : EventArgs
    {
        public OpenLogoWindowEventArgs(SetupViewModel setupViewModel)
	    {
            this.SetupViewModel = setupViewModel;
	    }

        public bool? DialogResult { get; set; }

        public SetupViewModel SetupViewModel { get; private set; }
	}
}
