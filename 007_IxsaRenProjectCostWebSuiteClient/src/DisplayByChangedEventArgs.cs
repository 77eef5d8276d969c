/*
 * Carries the DisplayBy value that an event handler receives when the display mode changes.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client
{
    using System;

    public class DisplayByChangedEventArgs : EventArgs
    {
        public DisplayByChangedEventArgs(DisplayBy newDisplayBy)
        {
            NewDisplayBy = newDisplayBy;
        }

        public DisplayBy NewDisplayBy { get; private set; }
    }
}
