/*
 * Extends DatePicker so its inner text box shows the caller's Watermark when it is unfocused and
 * empty, and shows the culture's date pattern in upper case while focused. The focus handlers,
 * SelectedDateChanged, TextChanged and the Watermark change callback all read the shared hasFocus
 * flag and the templated text box to choose that hint. On losing focus, typed text is pushed into
 * Text and the resulting date is remembered as previousDate. A failed parse then restores
 * previousDate instead of throwing. In Short format a key handler maps t/T to today and Up/Down or
 * -/+ to one-day steps, and it blocks characters not in allowedKeys.
 */
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Provides an improved date picker for entering/changing dates with user preference.
    /// </summary>
    public class DatePicker2 : DatePicker
    {
        /// <summary>
        /// Identifies the Watermark dependency property.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark",
            typeof(string),
            typeof(DatePicker2),
            new PropertyMetadata(string.Empty, WatermarkProperty_Changed));

        /// <summary>
        /// Gets or sets text that is shown when no date is selecetd. 
        /// </summary>
        public string Watermark
        {
            get { return (string)this.GetValue(WatermarkProperty); }
            set { this.SetValue(WatermarkProperty, value); }
        }

        /// <summary>
        /// The pattern for the regional layout.
        /// </summary>
        private string DatePatternWatermark
        {
            get
            {
                // Short format uses the culture's short pattern, so 'M/d/yyyy' becomes 'M/D/YYYY'
                // after ToUpper; any other format uses the long pattern.
                if (this.SelectedDateFormat == DatePickerFormat.Short)
                {
                    return System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToUpper();
                }
                else
                {
                    return System.Globalization.DateTimeFormatInfo.CurrentInfo.LongDatePattern.ToUpper();
                }
            }
        }

        /// <summary>
        /// Gets the currently selected date as an string.
        /// </summary>
        private string SelectedDateString
        {
            get
            {
                if (this.SelectedDateFormat == DatePickerFormat.Short)
                {
                    // A null SelectedDate gives an empty string, which OnLostFocus writes into the
                    // text box to clear it.
                    return this.SelectedDate?.ToShortDateString() ?? string.Empty;
                }
                else
                {
                    return this.SelectedDate?.ToLongDateString() ?? string.Empty;
                }
            }
        }

    /// <summary>
    /// Template part named "TextBox", assigned in OnApplyTemplate; of the members below, only
    /// WatermarkProperty_Changed checks it for null.
    /// </summary>
    private DatePickerTextBox datePickerTextBox;

    /// <summary>
    /// Date accepted at the last focus loss, which OnDateValidationError restores when typed text
    /// cannot be parsed.
    /// </summary>
    private DateTime? previousDate;

    /// <summary>
    /// True between OnGotFocus and OnLostFocus; it decides whether the hint is the date pattern or
    /// the Watermark.
    /// </summary>
    private bool hasFocus;

    /// <summary>
    /// False when the culture's pattern contains '-', because '-' is then a delimiter the user
    /// types, not a step-back key.
    /// </summary>
    private bool allowMinusKey;

    /// <summary>
    /// Characters the key handler lets through in Short format, built once in the constructor.
    /// </summary>
    private List<char> allowedKeys;

        public DatePicker2()
        {
            // In design mode no handlers are attached and allowedKeys stays null.
            if (!App.IsInDesignMode)
            {
                this.allowMinusKey = !this.DatePatternWatermark.Contains("-");
                this.allowedKeys = new List<char>();
                this.CalendarClosed += this.DatePicker_CalendarClosed;
                this.SelectedDateChanged += this.DatePicker_SelectedDateChanged;

                // Basic keys.
                string characters = "0123456789tT\t\r/.-";
                for (int i = 0; i < characters.Length; i++)
                {
                    char character = characters[i];
                    this.allowedKeys.Add(character);
                }

                // Checks for delimiters defined in culture.
                string delimiters = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern.Replace("y", string.Empty).Replace("M", string.Empty).Replace("d", string.Empty);
                // Removing y, M and d from the short pattern leaves only its delimiters, so
                // 'dd.MM.yyyy' leaves '..'. Only characters not already listed are added, so
                // duplicates are skipped.
                for (int i = 0; i < delimiters.Length; i++)
                {
                    char delimiter = delimiters[i];
                    if (!this.allowedKeys.Contains(delimiter))
                    {
                        this.allowedKeys.Add(delimiter);
                    }
                }
            }
        }

        /// <summary>
        /// Called after the template is applied to register handlers and assign property values.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.datePickerTextBox = this.GetTemplateChild("TextBox") as DatePickerTextBox;
            // The Watermark is shown only while no date is selected.
            this.datePickerTextBox.Watermark = this.SelectedDate == null ? this.Watermark : string.Empty;
            this.datePickerTextBox.TextChanged += this.DatePickerTextBox_TextChanged;
            if (!App.IsInDesignMode)
            {
                // Registered with handledEventsToo, so the handler still runs for keys the text
                // box has already marked handled.
                this.datePickerTextBox.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(this.KeyDownHandler), true);
            }
        }

        /// <summary>
        /// Parses text entered and sets the SelectedDate property.
        /// </summary>
        public void UpdateSelectedDateFromText()
        {
            // Blank or whitespace-only text clears the date by setting Text to null.
            if (string.IsNullOrWhiteSpace(this.datePickerTextBox.Text))
            {
                this.Text = null;
                return;
            }

            // Text is assigned only when the typed text differs from it.
            if (!this.datePickerTextBox.Text.Equals(this.Text))
            {
                this.Text = this.datePickerTextBox.Text;
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            this.hasFocus = true;

            // While focused, the hint becomes the expected date layout instead of the Watermark.
            this.datePickerTextBox.Watermark = this.DatePatternWatermark;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            this.hasFocus = false;

            // Order matters: the text is parsed before previousDate is captured, so previousDate
            // holds the date just accepted.
            this.UpdateSelectedDateFromText();
            this.previousDate = this.SelectedDate;

            this.datePickerTextBox.Watermark = this.SelectedDate == null ? this.Watermark : string.Empty;

            // Rewrites the text box with the selected date in the chosen format, or leaves it
            // empty when there is none.
            this.datePickerTextBox.Text = this.SelectedDateString;
        }

        /// <summary>
        /// Called when validation of the selected date has failed.
        /// </summary>
        /// <param name="e">Date validation error provider.</param>
        protected override void OnDateValidationError(DatePickerDateValidationErrorEventArgs e)
        {
            if (e != null)
            {
                // Stops the framework from throwing for unparsable text.
                e.ThrowException = false;
            }

            base.OnDateValidationError(e);
            // This runs inside UpdateSelectedDateFromText, before OnLostFocus updates
            // previousDate, so the date from the previous focus loss comes back.
            base.SelectedDate = this.previousDate;
        }

        private static void WatermarkProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DatePicker2 datePicker = d as DatePicker2;
            if (datePicker?.datePickerTextBox != null)
            {
                // While focused the pattern stays as the hint; the new Watermark is applied on the
                // next focus loss.
                if (!datePicker.hasFocus)
                {
                    datePicker.datePickerTextBox.Watermark = datePicker.SelectedDate == null ? datePicker.Watermark : string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns focus to the DatePicker2 control when the calendar closes.
        /// </summary>
        /// <param name="sender">Required element.</param>
        /// <param name="e">Required event provider.</param>
        private void DatePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            // Focusing again runs OnGotFocus, which sets hasFocus and the pattern hint after a
            // date is picked from the calendar.
            this.Focus();
        }

        /// <summary>
        /// Called when the SelectedDate property value has changed.
        /// </summary>
        /// <param name="sender">Required element.</param>
        /// <param name="e">Required event provider.</param>
        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.SelectedDate == null)
            {
                // When the date is cleared, a focused control shows the pattern and an unfocused
                // one shows no hint until OnLostFocus sets the Watermark.
                this.datePickerTextBox.Watermark = this.hasFocus ? this.DatePatternWatermark : string.Empty;
            }
        }

        /// <summary>
        /// Sets the Watermark on the TextBox while the control has focus.
        /// </summary>
        /// <param name="sender">Required element.</param>
        /// <param name="e">Required event provider.</param>
        private void DatePickerTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.hasFocus)
            {
                // With a date present, the pattern is set as the hint so it is ready once the text
                // is cleared.
                if (this.SelectedDate != null)
                {
                    this.datePickerTextBox.Watermark = this.DatePatternWatermark;
                }

                if (string.IsNullOrEmpty(this.datePickerTextBox.Text) && this.hasFocus)
                {
                    this.datePickerTextBox.Watermark = this.DatePatternWatermark;
                }
            }
        }

        private void KeyDownHandler(object sender, KeyEventArgs e)
        {
            // In Long format no shortcuts or character filtering apply.
            if (this.SelectedDateFormat == DatePickerFormat.Short)
            {
                Action selectText = new Action(() => { this.datePickerTextBox.SelectAll(); });
                char key = e.GetAsciiKey();

                if (key == 't' || key == 'T')
                {
                    // Setting null first forces a change even when the date is already today, so
                    // the text gets rewritten.
                    this.SelectedDate = null;
                    this.SelectedDate = DateTime.Today.ToUnspecifiedKind();
                    // Selection is queued on the dispatcher so it runs after the text box shows
                    // the new date.
                    this.Dispatcher.BeginInvoke(selectText);
                    e.Handled = true;
                }
                else
                    if (this.SelectedDate != null)
                    {
                        // Down or '-' subtracts one day, so 5 March becomes 4 March; '-' counts
                        // only when allowMinusKey is true.
                        if (e.Key == Key.Down || (this.allowMinusKey && e.GetAsciiKey() == '-'))
                        {
                            this.SelectedDate = this.SelectedDate.Value.AddDays(-1);
                            this.Dispatcher.BeginInvoke(selectText);
                            e.Handled = true;
                        }
                        else if (e.Key == Key.Up || (this.allowMinusKey && e.GetAsciiKey() == '+'))
                        {
                            // Up or '+' adds one day, also gated by allowMinusKey for '+'.
                            this.SelectedDate = this.SelectedDate.Value.AddDays(1);
                            this.Dispatcher.BeginInvoke(selectText);
                            e.Handled = true;
                        }
                    }

                // Restrict typing illegal characters.
                if (key != 0 && !this.allowedKeys.Contains(key))
                {
                    e.Handled = true;
                }
            }
        }
    }
}
