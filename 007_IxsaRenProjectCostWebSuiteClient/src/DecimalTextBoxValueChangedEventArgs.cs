/*
 * Carries a decimal value change's old and new values to handlers, plus a Cancel flag that starts
 * false.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Client {
    /// <summary>
    /// CustomControls.DecimalTextBox's ValueChanged event's EventArgs.
    /// </summary>
    public class DecimalTextBoxValueChangedEventArgs : EventArgs {
        public DecimalTextBoxValueChangedEventArgs(decimal oldValue, decimal newValue) {
            this.Cancel = false;
            this.NewValue = newValue;
            this.OldValue = oldValue;
        }

        /// <summary>
        /// Only settable member, letting a handler pass a decision back through the shared args
        /// instance.
        /// </summary>
        public bool Cancel { get; set; }
        public decimal NewValue { get; private set; }
        public decimal OldValue { get; private set; }
    }
}
