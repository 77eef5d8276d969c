using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// TextBoxService Helper Class
    /// </summary>
    public static class TextBoxService
    {
        #region Dependency properties

        /// <summary>
        /// The Filter dependency property.
        /// </summary>
        public static readonly DependencyProperty FilterProperty = DependencyProperty.RegisterAttached("Filter", typeof(TextBoxFilterType), typeof(TextBoxService), new PropertyMetadata(OnFilterChanged));

        /// <summary>
        /// The MaxLines dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxLinesProperty = DependencyProperty.RegisterAttached("MaxLines", typeof(int), typeof(TextBoxService), new PropertyMetadata(OnMaxLinesChanged));

        /// <summary>
        /// The SelectAll dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectAllProperty = DependencyProperty.RegisterAttached("SelectAll", typeof(bool), typeof(TextBoxService), new PropertyMetadata(OnSelectAllChanged));

        /// <summary>
        /// The ShowToolTipOnOverflow dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowToolTipOnOverflowProperty = DependencyProperty.RegisterAttached("ShowToolTipOnOverflow", typeof(bool), typeof(TextBoxService), new PropertyMetadata(OnShowToolTipOnOverflowChanged));
        #endregion

        #region Methods

        #region Dependency property CLR accessors

        /// <summary>
        /// Gets the Filter property.
        /// This dependency property indicates the type of input that should be filtered for.
        /// </summary>
        /// <param name="dependencyObject">The dependency object to get the property value from. Must not be null.</param>
        /// <returns>The property value.</returns>
        public static TextBoxFilterType GetFilter(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            return (TextBoxFilterType)dependencyObject.GetValue(FilterProperty);
        }

        /// <summary>
        /// Gets the MaxLines property.
        /// This dependency property indicates the maximum number of lines that the text box can have.
        /// </summary>
        /// <param name="dependencyObject">The dependency object to get the property value from. Must not be null.</param>
        /// <returns>The property value.</returns>
        public static int GetMaxLines(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            return (int)dependencyObject.GetValue(MaxLinesProperty);
        }

        /// <summary>
        /// Gets the SelectAll property.
        /// This dependency property indicates whether the text box should select all text on got focus.
        /// </summary>
        /// <param name="dependencyObject">The dependency object to get the property value from. Must not be null.</param>
        /// <returns>The property value.</returns>
        public static bool GetSelectAll(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            return (bool)dependencyObject.GetValue(SelectAllProperty);
        }

        /// <summary>
        /// Gets the ShowToolTipOnOverflow property.
        /// This dependency property indicates whether the text box should show the tool tip when width overflows.
        /// </summary>
        /// <param name="dependencyObject">The dependency object to get the property value from. Must not be null.</param>
        /// <returns>The property value.</returns>
        public static bool GetShowToolTipOnOverflow(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            return (bool)dependencyObject.GetValue(ShowToolTipOnOverflowProperty);
        }

        /// <summary>
        /// Sets the Filter property.
        /// This dependency property indicates the type of input that should be filtered for.
        /// </summary>
        /// <param name="dependencyObject">The dependency object on which to set the property. Must not be null.</param>
        /// <param name="filterType">The property value to set.</param>
        public static void SetFilter(DependencyObject dependencyObject, TextBoxFilterType filterType)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            dependencyObject.SetValue(FilterProperty, filterType);
        }

        /// <summary>
        /// Sets the MaxLines property.
        /// This dependency property indicates the maximum number of lines that the text box can have.
        /// </summary>
        /// <param name="dependencyObject">The dependency object on which to set the property. Must not be null.</param>
        /// <param name="maxLines">The property value to set.</param>
        public static void SetMaxLines(DependencyObject dependencyObject, int maxLines)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            dependencyObject.SetValue(MaxLinesProperty, maxLines);
        }

        /// <summary>
        /// Sets the SelectAll property.
        /// This dependency property indicates whether the text box should select all text on got focus.
        /// </summary>
        /// <param name="dependencyObject">The dependency object on which to set the property. Must not be null.</param>
        /// <param name="selectAll">The property value to set.</param>
        public static void SetSelectAll(DependencyObject dependencyObject, bool selectAll)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            dependencyObject.SetValue(SelectAllProperty, selectAll);
        }

        /// <summary>
        /// Sets the ShowToolTipOnOverflow property.
        /// This dependency property indicates whether the text box should show the tool tip when width overflows.
        /// </summary>
        /// <param name="dependencyObject">The dependency object on which to set the property. Must not be null.</param>
        /// <param name="showToolTipOnOverflow">The property value to set.</param>
        public static void SetShowToolTipOnOverflow(DependencyObject dependencyObject, bool showToolTipOnOverflow)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            dependencyObject.SetValue(ShowToolTipOnOverflowProperty, showToolTipOnOverflow);
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Determines if the input key is a valid alpha value.
        /// </summary>
        /// <param name="key">Input key.</param>
        /// <returns>Flag representing if the key entry is valid.</returns>
        private static bool IsValidAlphaKey(Key key)
        {
            return key >= Key.A && key <= Key.Z;
        }

        /// <summary>
        /// Determines if the input key is a valid decimal value.
        /// </summary>
        /// <param name="textBox">Corresponding text box.</param>
        /// <param name="key">Input key.</param>
        /// <param name="platformKeyCode">Platform key code.</param>
        /// <param name="negativeAllowed">Bool flag indicating whether negatives are allowed.</param>
        /// <returns>Flag representing if the key entry is valid.</returns>
        private static bool IsValidDecmialKey(TextBox textBox, Key key, int platformKeyCode, bool negativeAllowed)
        {
            if (IsValidIntegerKey(textBox, key, platformKeyCode, negativeAllowed))
            {
                return true;
            }

            // A second "." is accepted only when the current selection contains the existing one,
            // since typing replaces that selection. For example, with "12.5" and ".5" selected,
            // "." is allowed; with nothing selected it is refused. When the key arrives as
            // Key.Unknown, the raw platform key code is compared instead.
            return (key == Key.Decimal || (key == Key.Unknown && platformKeyCode == 190)) && (!textBox.Text.Contains(".") || textBox.SelectedText.Contains("."));
        }

        /// <summary>
        /// Determines if the input key is a valid integer value.
        /// </summary>
        /// <param name="textBox">Corresponding text box.</param>
        /// <param name="key">Input key.</param>
        /// <param name="platformKeyCode">Platform key code.</param>
        /// <param name="negativeAllowed">Bool flag indicating whether negatives are allowed.</param>
        /// <returns>Flag representing if the key entry is valid.</returns>
        private static bool IsValidIntegerKey(TextBox textBox, Key key, int platformKeyCode, bool negativeAllowed)
        {
            // Any key pressed with Shift is refused, so shifted digit keys that produce symbols
            // cannot get through as digits.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                return false;
            }

            if (key >= Key.D0 && key <= Key.D9)
            {
                return true;
            }

            if (key >= Key.NumPad0 && key <= Key.NumPad9)
            {
                return true;
            }

            // The same Key.Unknown fallback applies to the minus key here.
            if (negativeAllowed)
            {
                if (key == Key.Subtract || (key == Key.Unknown && platformKeyCode == 189))
                {
                    // Minus is accepted only while the box is empty, so it can only ever be the
                    // first character. The check looks at the whole text, not the selection.
                    return (textBox.Text.Length == 0);
                }
            }

            return false;
        }

        /// <summary>
        /// Determines if the input key is a valid alternate value such as Control-A, Control-C, Control-V, etc.
        /// </summary>
        /// <param name="key">Input key.</param>
        /// <returns>Flag representing if the key entry is valid.</returns>
        private static bool IsValidOtherKey(Key key)
        {
            // With Control held, every key passes, which keeps copy, paste and select-all working
            // in filtered boxes.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // Some of the control characters are considered valid (when using control for copy/paste.)
                return true;
            }
            
            // Keys before D0 (except Space) and keys between Z and NumPad0 in the Key enumeration
            // pass unfiltered. This keeps editing and navigation keys such as Back, Delete, Tab
            // and the arrows usable.
            if ((key < Key.D0 && key != Key.Space) || (key > Key.Z && key < Key.NumPad0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Invoked when the Filter property changes.
        /// </summary>
        /// <param name="d">Dependency object whose property has changed.</param>
        /// <param name="e">Information about the changed property.</param>
        private static void OnFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property is meant for TextBox only. The target is cast without a null check.
            TextBox textBox = d as TextBox;
            
            // Unbind all events from the old property
            if ((TextBoxFilterType)e.OldValue != TextBoxFilterType.None)
            {
                textBox.KeyDown -= Filter_TextBox_KeyDown;
                if ((TextBoxFilterType)e.OldValue == TextBoxFilterType.Uppercase)
                {
                    textBox.TextChanged -= Filter_TextBox_TextChanged;
                }
            }

            // Bind the event methods corresponding to the new property value
            if ((TextBoxFilterType)e.NewValue != TextBoxFilterType.None)
            {
                textBox.KeyDown += Filter_TextBox_KeyDown;
                if ((TextBoxFilterType)e.NewValue == TextBoxFilterType.Uppercase)
                {
                    textBox.TextChanged += Filter_TextBox_TextChanged;
                }
            }
        }

        /// <summary>
        /// Invoked when the MaxLines property changes.
        /// </summary>
        /// <param name="d">Dependency object whose property has changed.</param>
        /// <param name="e">Information about the changed property.</param>
        private static void OnMaxLinesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;

            if ((TextBoxFilterType)e.OldValue != TextBoxFilterType.None)
            {
                textBox.KeyDown -= MaxLines_TextBox_KeyDown;
            }

            if ((TextBoxFilterType)e.NewValue != TextBoxFilterType.None)
            {
                textBox.KeyDown += MaxLines_TextBox_KeyDown;
            }
        }

        /// <summary>
        /// Invoked when the SelectAll property changes.
        /// </summary>
        /// <param name="d">Dependency object whose property has changed.</param>
        /// <param name="e">Information about the changed property.</param>
        private static void OnSelectAllChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Removing the handler on false and adding it on true keeps at most one GotFocus
            // subscription per text box.
            TextBox textBox = d as TextBox;

            // Unbind all events from the old property
            if ((bool)e.OldValue)
            {
                textBox.GotFocus -= TextBox_GotFocus;
            }

            // Bind the event methods corresponding to the new property value
            if ((bool)e.NewValue)
            {
                textBox.GotFocus += TextBox_GotFocus;
            }
        }

        /// <summary>
        /// Invoked when the ShowToolTipOnOverflow property changes.
        /// </summary>
        /// <param name="d">Dependency object whose property has changed.</param>
        /// <param name="e">Information about the changed property.</param>
        private static void OnShowToolTipOnOverflowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;

            // Unbind all events from the old property
            if ((bool)e.OldValue)
            {
                textBox.TextChanged -= ShowToolTipOnOverflow_TextChanged;
            }

            // Bind the event methods corresponding to the new property value
            if ((bool)e.NewValue)
            {
                // The tool tip is recalculated on every text change, so it follows edits and
                // programmatic updates alike.
                textBox.TextChanged += ShowToolTipOnOverflow_TextChanged;
            }
        }

        /// <summary>
        /// Invoked when the text box gets focus.
        /// </summary>
        /// <param name="sender">The sender class.</param>
        /// <param name="e">Event arguments for this event.</param>
        private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox)?.SelectAll();
        }

        /// <summary>
        /// Invoked when a key is pressed within a text box for which filtering is desired.
        /// </summary>
        /// <remarks>An indeterminate number of key up/down events occur prior to the text changed event (and this filtering event) are raised.
        /// Because of that, we check for keys in the down event as this is the only way to guarantee that our filtering code gets an opportunity
        /// to see the keys before the text is updated.</remarks>
        /// <param name="sender">The sender class.</param>
        /// <param name="e">Event arguments for this event.</param>
        private static void Filter_TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Editing and shortcut keys return before the filter type is read, so they pass for
            // every filter type, Alpha included.
            if (IsValidOtherKey(e.Key))
            {
                return;
            }

            var filterType = GetFilter((DependencyObject)sender);
            // If the sender is not a TextBox, the original source of the event is used instead.
            TextBox textBox = (sender as TextBox) ?? e.OriginalSource as TextBox;

            switch (filterType)
            {
                case TextBoxFilterType.PositiveInteger:
                    e.Handled = !IsValidIntegerKey(textBox, e.Key, e.PlatformKeyCode, false);
                    break;
                case TextBoxFilterType.Integer:
                    e.Handled = !IsValidIntegerKey(textBox, e.Key, e.PlatformKeyCode, true);
                    break;
                case TextBoxFilterType.PositiveDecimal:
                    e.Handled = !IsValidDecmialKey(textBox, e.Key, e.PlatformKeyCode, false);
                    break;
                case TextBoxFilterType.Decimal:
                    e.Handled = !IsValidDecmialKey(textBox, e.Key, e.PlatformKeyCode, true);
                    break;
                case TextBoxFilterType.Alpha:
                    e.Handled = !IsValidAlphaKey(e.Key);
                    break;
                // Uppercase and None land here and leave the key unhandled. Uppercase conversion
                // happens afterwards, in TextChanged.
                default:
                    return;
            }
        }

        /// <summary>
        /// Invoked when a text in a text box to be converted to uppercase has changed.
        /// </summary>
        /// <param name="sender">The sender class.</param>
        /// <param name="e">Event arguments for this event.</param>
        private static void Filter_TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var filterType = GetFilter((DependencyObject)sender);

            // This handler is attached only for Uppercase, but the filter is read again in case
            // the value has changed since.
            if (filterType == TextBoxFilterType.Uppercase)
            {
                TextBox textBox = (sender as TextBox) ?? e.OriginalSource as TextBox;

                // Assigning Text resets the caret, so the selection is saved first and restored
                // afterwards. For example, a caret at 3 after typing "abc" is put back at 3 in
                // "ABC". ToUpper uses the current culture.
                int selectionStart = textBox.SelectionStart;
                int selectionLength = textBox.SelectionLength;
                textBox.Text = textBox.Text.ToUpper();
                textBox.SelectionStart = selectionStart;
                textBox.SelectionLength = selectionLength;
            }
        }

        /// <summary>
        /// Invoked when a key is pressed within a text box for which filtering is desired.
        /// </summary>
        /// <remarks>An indeterminate number of key up/down events occur prior to the text changed event (and this filtering event) are raised.
        /// Because of that, we check for keys in the down event as this is the only way to guarantee that our filtering code gets an opportunity
        /// to see the keys before the text is updated.</remarks>
        /// <param name="sender">The sender class.</param>
        /// <param name="e">Event arguments for this event.</param>
        private static void MaxLines_TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter can add a line, so every other key is ignored by the line limit.
            if (e.Key != Key.Enter)
            {
                return;
            }

            var maxLines = GetMaxLines(sender as DependencyObject);
            TextBox textBox = (sender as TextBox) ?? e.OriginalSource as TextBox;

            // Line breaks are counted as '\r'. Breaks inside the selection are subtracted, because
            // Enter replaces them. With MaxLines 3 and two breaks already present, 2 >= 2, so
            // Enter is refused. With MaxLines 0 or 1, every Enter is refused.
            if (textBox.Text.Count(x => x == '\r') - textBox.SelectedText.Count(x => x == '\r') >= maxLines - 1)
            {
                App.Beep();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Invoked when the text in a text box that shows a tool tip on overflow has changed.
        /// </summary>
        /// <param name="sender">The sender class.</param>
        /// <param name="e">Event arguments for this event.</param>
        private static void ShowToolTipOnOverflow_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // The ScrollViewer named "ContentElement" in the TextBox template holds the text.
                // If the template has no such element, the tool tip is left as it is.
                ScrollViewer scrollViewer = textBox.GetChildrenByType<ScrollViewer>(s => s.Name.Equals("ContentElement")).FirstOrDefault();
                if (scrollViewer != null)
                {
                    // Layout is updated first so that ExtentWidth reflects the new text before it
                    // is compared with the viewport.
                    scrollViewer.UpdateLayout();
                    // Empty or whitespace-only text clears the tool tip even when it is wider than
                    // the box.
                    if (!string.IsNullOrWhiteSpace(textBox.Text) && scrollViewer.ExtentWidth > scrollViewer.ViewportWidth)
                    {
                        ToolTipService.SetToolTip(textBox, textBox.Text);
                    }
                    else
                    {
                        ToolTipService.SetToolTip(textBox, null);
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
