/*
 * Carries the nullable dialog result that a view model wants its window closed with; the value is
 * fixed at construction.
 */
using System;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    internal class CloseWindowEventArgs : EventArgs
    {
        public CloseWindowEventArgs(bool? dialogResult)
        {
            this.DialogResult = dialogResult;
        }

        public bool? DialogResult { get; private set; }
    }
}
