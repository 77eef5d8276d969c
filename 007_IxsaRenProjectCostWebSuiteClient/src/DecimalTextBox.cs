using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// A text box holding a decimal: it shows DecimalValue in DisplayFormat, takes what the user types when
    /// the box loses focus or Enter is pressed, and then raises ValueChanged; a handler that sets Cancel puts
    /// the old value back. Setting DecimalValue from code raises no ValueChanged. Text that is no number,
    /// or negative while NegativeAllowed is false, is refused and the old value shown again.
    /// </summary>
    public class DecimalTextBox : TextBox
    {
        public static readonly DependencyProperty DecimalValueProperty =
            DependencyProperty.Register("DecimalValue", typeof(decimal), typeof(DecimalTextBox), new PropertyMetadata(decimal.Zero, OnDecimalValueChanged));

        public static readonly DependencyProperty DisplayFormatProperty =
            DependencyProperty.Register("DisplayFormat", typeof(string), typeof(DecimalTextBox), new PropertyMetadata(@"#,0.00", OnDisplayFormatChanged));

        public static readonly DependencyProperty NegativeAllowedProperty =
            DependencyProperty.Register("NegativeAllowed", typeof(bool), typeof(DecimalTextBox), new PropertyMetadata(true));

        public DecimalTextBox()
        {
            TextAlignment = TextAlignment.Right;
            UpdateText();
            LostFocus += (s, e) => Commit();
            KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter)
                {
                    Commit();
                }
            };
        }

        public event EventHandler<DecimalTextBoxValueChangedEventArgs> ValueChanged;

        public decimal DecimalValue
        {
            get { return (decimal)GetValue(DecimalValueProperty); }
            set { SetValue(DecimalValueProperty, value); }
        }

        public string DisplayFormat
        {
            get { return (string)GetValue(DisplayFormatProperty); }
            set { SetValue(DisplayFormatProperty, value); }
        }

        public bool NegativeAllowed
        {
            get { return (bool)GetValue(NegativeAllowedProperty); }
            set { SetValue(NegativeAllowedProperty, value); }
        }

        /// <summary>Takes the typed text as the new value, as leaving the box does.</summary>
        public void Commit()
        {
            decimal newValue;
            var text = Text == null ? string.Empty : Text.Trim();
            if (text.Length == 0)
            {
                newValue = decimal.Zero;
            }
            else if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out newValue) || (newValue < 0 && !NegativeAllowed))
            {
                UpdateText();
                return;
            }

            var oldValue = DecimalValue;
            if (newValue == oldValue)
            {
                UpdateText();
                return;
            }

            DecimalValue = newValue;
            var args = new DecimalTextBoxValueChangedEventArgs(oldValue, newValue);
            ValueChanged?.Invoke(this, args);
            if (args.Cancel)
            {
                DecimalValue = oldValue;
            }
        }

        private static void OnDecimalValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DecimalTextBox)d).UpdateText();
        }

        private static void OnDisplayFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DecimalTextBox)d).UpdateText();
        }

        private void UpdateText()
        {
            Text = DecimalValue.ToString(DisplayFormat ?? string.Empty, CultureInfo.CurrentCulture);
        }
    }
}
