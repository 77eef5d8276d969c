/*
 * Event data that carries one View, set at construction and read-only afterward.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class ViewDisposedEventArgs : EventArgs
    {
        public ViewDisposedEventArgs(View view)
        {
            this.View = view;
        }

        public View View { get; private set; }
    }
}
