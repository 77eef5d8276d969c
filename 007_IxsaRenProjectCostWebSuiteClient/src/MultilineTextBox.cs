using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Custom TextBox for multiline text.
    /// </summary>
    public class MultilineTextBox : TextBox
    {
        #region Dependency Properties Region

        /// <summary>
        /// Identifies the HasOverflowed dependency property.
        /// </summary>
        public static readonly DependencyProperty HasOverflowedProperty = DependencyProperty.Register("HasOverflowed",
            typeof(bool),
            typeof(MultilineTextBox),
            new PropertyMetadata(false, OnHasOverflowedChanged));

        /// <summary>
        /// Identifies the Lines dependency property.
        /// </summary>
        public static readonly DependencyProperty LinesProperty = DependencyProperty.Register("Lines",
            typeof(Collection<string>),
            typeof(MultilineTextBox),
            new PropertyMetadata(OnLinesChanged));

        /// <summary>
        /// Identifies the LineLength dependency property.
        /// </summary>
        public static readonly DependencyProperty LineLengthProperty = DependencyProperty.Register("LineLength",
            typeof(int),
            typeof(MultilineTextBox),
            new PropertyMetadata(50, OnLineLengthChanged));

        /// <summary>
        /// Identifies the MaxLines dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxLinesProperty = DependencyProperty.Register("MaxLines",
            typeof(int),
            typeof(MultilineTextBox),
            new PropertyMetadata(4, OnMaxLinesChanged));

        /// <summary>
        /// Identifies the WarnOnOverflow dependency property.
        /// </summary>
        public static readonly DependencyProperty WarnOnOverflowProperty = DependencyProperty.Register("WarnOnOverflow",
            typeof(bool),
            typeof(MultilineTextBox),
            new PropertyMetadata(OnWarnOnOverflowChanged));

        #endregion

        #region Public Property Region

        public bool HasOverflowed
        {
            get { return (bool)this.GetValue(HasOverflowedProperty); }
            set { this.SetValue(HasOverflowedProperty, value); }
        }

        public int LineLength
        {
            get { return (int)this.GetValue(LineLengthProperty); }
            set { this.SetValue(LineLengthProperty, value); }
        }

        public Collection<string> Lines
        {
            get { return (Collection<string>)this.GetValue(LinesProperty); }
            set { this.SetValue(LinesProperty, value); }
        }

        public int MaxLines
        {
            get { return (int)this.GetValue(MaxLinesProperty); }
            set { this.SetValue(MaxLinesProperty, value); }
        }

        public bool WarnOnOverflow
        {
            get { return (bool)this.GetValue(WarnOnOverflowProperty); }
            set { this.SetValue(WarnOnOverflowProperty, value); }
        }

        #endregion

        #region Default Constructor Region

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MultilineTextBox()
        {
            if (!App.IsInDesignMode)
            {
                this.TextChanged += this.MultiLineTextBox_TextChanged;
            }
        }

        #endregion

        #region Private Static Method Region

        private static void OnHasOverflowedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnMaxLinesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultilineTextBox mlt = d as MultilineTextBox;
            // Changing MaxLines, LineLength or WarnOnOverflow rebuilds Lines.
            mlt?.SetLines();
        }

        private static void OnLineLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultilineTextBox mlt = d as MultilineTextBox;
            mlt?.SetLines();
        }

        private static void OnLinesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnWarnOnOverflowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultilineTextBox mlt = d as MultilineTextBox;
            mlt?.SetLines();
        }

        private void MultiLineTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The framework does not use \n line ending so old data will not display properly without this fix.
            // This affects the control in both edit and read-only modes.
            this.Text = this.Text.ReplaceLineEndings(LineEnding.Cr);

            // Set the Lines.
            bool overflow = this.SetLines();

            // Set the HasOverflowed property if the WarnOnOverflow is active.
            if (this.WarnOnOverflow)
            {
                this.HasOverflowed = overflow;
            }
            else
            {
                // Ensure not overflowed if the property is not active.
                this.HasOverflowed = false;
            }
        }

        /// <summary>
        /// Wraps the text into lines, keeping at most MaxLines of them.
        /// </summary>
        /// <returns>True if the text has more lines than are kept.</returns>
        private bool SetLines()
        {
            // Wraps at LineLength characters and drops trailing empty lines, so blank lines at the end
            // never count toward overflow.
            var lines = this.Text.WordWrap(this.LineLength, RemoveEmptyLines.Trailing).ToList();
            // Keeps at most the first MaxLines lines; e.g. with four, six wrapped lines keep lines one to four
            // and report overflow.
            this.Lines = new Collection<string>(lines.GetRange(0, System.Math.Min(lines.Count, this.MaxLines)));
            return lines.Count > this.MaxLines;
        }

        #endregion
    }
}
