using System;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Client {
    /// <summary>
    /// Used for setting the SelectedItemChanged.CommandParameter.
    /// </summary>
    /// <remarks>
    /// Itentionaly has no notify event so changes to the <c>NewValue</c> and <c>OldValue</c>
    /// properties will not automatically be shown.
    /// </remarks>
    public class SelectedItemChangedCommandParameter {
        /// <summary>
        /// Both values may be null, for example when nothing was selected before.
        /// </summary>
        public SelectedItemChangedCommandParameter(object oldValue, object newValue) {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Copies the values out of the routed args so the command does not keep the event args
        /// object.
        /// </summary>
        public SelectedItemChangedCommandParameter(RoutedPropertyChangedEventArgs<object> e) {
            if (e == null) {
                throw new ArgumentNullException("e");
            }

            NewValue = e.NewValue;
            OldValue = e.OldValue;
        }

        public object NewValue { get; private set; }
        public object OldValue { get; private set; }
    }
}
