/*
 * Moves keyboard focus to a given control, or to the next focusable control after it. It queues
 * the search on the parent's dispatcher, then retries Focus from a shared 5 ms DispatcherTimer
 * until Focus succeeds or it gives up. controlToFocus and count are static, so all callers share
 * one pending target, and a later MoveFocus replaces an earlier one. GetCanReceiveFocus decides
 * which controls count as focusable, both in the tab search and in the document-order fallback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class ControlExtensions
    {
        /// <summary>
        /// Created once when the class initializes; its Tick handler is FocusTimer_Tick.
        /// </summary>
        private static DispatcherTimer focusTimer = InitializeDispatcherTimer();
        private static Control controlToFocus;
        private static int count = 0;

        /// <summary>
        /// Only ComboBox, ToggleButton, DatePicker and TextBox qualify. A DatePicker counts as a
        /// tab stop when its inner DatePickerTextBox is one, and a read-only TextBox is excluded. A
        /// null control yields false.
        /// </summary>
        internal static bool GetCanReceiveFocus(this Control control)
        {
            DatePicker datePicker = control as DatePicker;
            DatePickerTextBox datePickerTextBox = datePicker != null ? datePicker.GetChildrenByType<DatePickerTextBox>().FirstOrDefault() : null;
            TextBox textBox = control as TextBox;

            return control != null &&
                   (control is ComboBox || control is ToggleButton || datePicker != null || textBox != null) &&
                   control.IsEnabled && control.IsHitTestVisible && (control.IsTabStop || datePickerTextBox?.IsTabStop == true) &&
                   control.Visibility == Visibility.Visible &&
                   (textBox == null || !textBox.IsReadOnly);
        }

        internal static void MoveFocus(this Control parentControl, Control moveFocusTo)
        {
            MoveFocus(parentControl, moveFocusTo, false);
        }

        internal static void MoveFocus(this Control parentControl, Control moveFocusTo, bool nextControl)
        {
            if (parentControl == null)
            {
                throw new ArgumentNullException("parentControl");
            }

            // Runs later through BeginInvoke rather than inline. A null moveFocusTo leaves the
            // timer and the pending target unchanged.
            Action focusAction = () =>
                                 {
                                     Control descendant = moveFocusTo;
                                     if (descendant != null)
                                     {
                                         if (nextControl)
                                         {
                                             descendant = FindNextControlInTabSequence(parentControl, descendant);
                                         }

                                         controlToFocus = descendant;
                                         focusTimer.Start();
                                     }
                                 };

            parentControl.Dispatcher.BeginInvoke(focusAction);
        }

        private static Control FindNextControlInTabSequence(Control parentControl, Control currentControl)
        {
            // Picks the lowest TabIndex above the current one, skipping int.MaxValue, which is the
            // default TabIndex of a control with none set. Example: current 3 with candidates 7
            // and 4 gives 4.
            var orderedControls = (from control in parentControl.GetChildrenByType<Control>()
                                   where
                                       control.GetCanReceiveFocus() &&
                                       control.TabIndex > currentControl.TabIndex && control.TabIndex < int.MaxValue
                                   orderby control.TabIndex
                                   select control);

            if (orderedControls.Count() > 0)
            {
                return orderedControls.First();
            }

            // Fallback: the first focusable control after currentControl, in the order
            // GetChildrenByType returns them. If none follows, focus stays on currentControl.
            List<Control> children = parentControl.GetChildrenByType<Control>();

            bool foundCurrentControl = false;
            foreach (Control control in children)
            {
                if (foundCurrentControl && (control.GetCanReceiveFocus()))
                {
                    return control;
                }

                if (control.Equals(currentControl))
                {
                    foundCurrentControl = true;
                }
            }

            return currentControl;
        }

        private static void FocusTimer_Tick(object sender, EventArgs e)
        {
            if (controlToFocus == null)
            {
                focusTimer.Stop();
                count = 0;
                return;
            }

            // Focus is tried on every tick before count is checked. Because count++ compares the
            // old value, the timer stops after the 102nd failed attempt.
            if (controlToFocus.Focus() || count++ > 100)
            {
                focusTimer.Stop();
                count = 0;
                controlToFocus = null;
            }
        }

        private static DispatcherTimer InitializeDispatcherTimer()
        {
            var dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Interval = new TimeSpan(0,0,0,0,5);
            dispatcherTimer.Tick += FocusTimer_Tick;
            return dispatcherTimer;
        }
    }
}
