/*
 * Event data asking for a focus move, either to a named property's control or by saving or
 * restoring focus.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client
{
    using System;

    public class MoveFocusEventArgs : EventArgs
    {
        public MoveFocusEventArgs(string propertyName, bool nextControl)
        {
            PropertyName = propertyName;
            NextControl = nextControl;
        }

        /// <summary>
        /// Exactly one of SaveFocus and RestoreFocus is true: passing true asks to save focus,
        /// false asks to restore it.
        /// </summary>
        public MoveFocusEventArgs(bool saveRestoreFocus)
        {
            SaveFocus = saveRestoreFocus;
            RestoreFocus = !saveRestoreFocus;
        }

        public bool NextControl { get; private set; }

        public string PropertyName { get; private set; }

        public bool RestoreFocus { get; private set; }

        public bool SaveFocus { get; private set; }
    }
}
